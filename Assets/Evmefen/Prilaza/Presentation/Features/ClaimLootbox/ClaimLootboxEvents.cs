/*
 * Lootbox-claim events and claim modes; both enums start with None at value 0.
 */
namespace Evmefen.Prilaza.Presentation.Features.ClaimLootbox
{
	public enum ClaimLootboxEvents
	{
		None, NextCardReady, ClaimButtonPressed, ClaimedDone
	}

	public enum ClaimLootboxMode
	{
		None, Cash, Coin, Card
	}
}

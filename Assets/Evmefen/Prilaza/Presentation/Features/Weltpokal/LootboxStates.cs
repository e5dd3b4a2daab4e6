/*
 * Lootbox states Lootable, Looted and NotReached, numbered 0 to 2.
 */
namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
	public enum LootboxStates
	{
		Lootable,
		Looted,
		NotReached
	}
}

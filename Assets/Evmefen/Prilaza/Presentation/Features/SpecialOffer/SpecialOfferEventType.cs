/*
 * Special offer events: buy clicked, offer expired, lootbox info clicked.
 */
namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
	public enum SpecialOfferEventType
	{
		OnBuyingOfferClicked,
		OnOfferExpired,
		LootboxInfoClicked
	}
}

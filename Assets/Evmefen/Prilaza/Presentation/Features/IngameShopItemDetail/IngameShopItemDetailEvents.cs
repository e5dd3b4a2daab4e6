/*
 * Item detail purchase events, Buy and BuyButton.
 */
namespace Evmefen.Prilaza.Presentation.Features.IngameShopItemDetail
{
	public enum IngameShopItemDetailEvents
	{
		Buy,
		BuyButton
	}
}

/*
 * Category unlock interaction with its confirm and cancel variants.
 */
namespace Evmefen.Prilaza.Presentation.Features.IngameShop
{
	public enum IngameShopUnlockKategorieEvent
	{
		UnlockKategorieInteracted,
		ConfirmedUnlockKategorieInteracted,
		CancelUnlockKategorieInteracted
	}
}

/*
 * Outcome of validating a shop purchase: confirmed, already contained, or failed.
 */
namespace Evmefen.Shared.Enums
{
	public enum IngameShopPurchaseValidationResult
	{
		PurchaseConfirm,
		PurchaseAlreadyContain,
		PurchaseFailed
	}
}

/*
 * Completes a purchase identified by a store id string.
 */
namespace Evmefen.Prilaza.Platform
{
	public interface IPurchaseFallbackHandler
	{
		void CompletePurchase(string storeId);
	}
}

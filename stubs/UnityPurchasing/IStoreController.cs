// Stand-in for Unity IAP's IStoreController (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId, string payload);

        void ConfirmPendingPurchase(Product product);
    }
}

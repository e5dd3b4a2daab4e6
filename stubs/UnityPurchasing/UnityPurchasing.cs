// Stand-in for Unity IAP's UnityPurchasing (UnityEngine.Purchasing), a plain stand-in: the store knows the configured products at once.
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        /// <summary>
        /// Answers the listener before returning; Unity IAP initializes asynchronously and calls
        /// back later.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }

            var controller = new StoreController(listener, builder.Module.Store, builder.Products);
            listener.OnInitialized(controller, controller);
        }
    }
}

// Stand-in for Unity IAP's store controller (UnityEngine.Purchasing), a plain stand-in: a purchase is answered unpaid (PaymentDeclined) unless a test paid it through StandardPurchasingModule.TestOnlyPayNextPurchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    internal class StoreController : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener listener;

        private readonly AppStore store;

        private Product pending;

        public StoreController(IStoreListener listener, AppStore store, IEnumerable<ProductDefinition> definitions)
        {
            this.listener = listener;
            this.store = store;
            products = new ProductCollection(definitions.Select(x => new Product(x)).ToArray());
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId, string payload)
        {
            var product = products.WithID(productId);
            if (product == null)
            {
                listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }

            if (pending != null)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }

            if (!StandardPurchasingModule.TakePayment(productId))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }

            product.Pay(store, Guid.NewGuid().ToString(), payload);
            // The listener is called synchronously inside InitiatePurchase here, while in Unity
            // the result arrives later from the store.
            if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
            {
                pending = product;
            }
        }

        public void ConfirmPendingPurchase(Product product)
        {
            if (pending == product)
            {
                pending = null;
            }
        }
    }
}

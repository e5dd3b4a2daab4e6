// Stand-in for Unity IAP's StandardPurchasingModule (UnityEngine.Purchasing), a plain stand-in: the store answers every purchase unpaid, except one that a test paid through TestOnlyPayNextPurchase.
using System.Collections.Generic;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly List<string> paidByTest = new List<string>();

        private StandardPurchasingModule(AppStore store)
        {
            Store = store;
        }

        public AppStore Store { get; private set; }

        /// <summary>
        /// A new module on every call, where Unity IAP keeps one instance.
        /// </summary>
        public static StandardPurchasingModule Instance(AppStore store)
        {
            return new StandardPurchasingModule(store);
        }

        // For tests only: the next purchase of this product is paid. Nothing else pays a purchase.
        public static void TestOnlyPayNextPurchase(string productId)
        {
            paidByTest.Add(productId);
        }

        internal static bool TakePayment(string productId)
        {
            return paidByTest.Remove(productId);
        }
    }
}

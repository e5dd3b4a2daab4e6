// Stand-in for Unity IAP's InitializationFailureReason (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public enum InitializationFailureReason
    {
        /// <summary>
        /// Unity IAP also has PurchasingUnavailable and AppNotKnown.
        /// </summary>
        NoProductsAvailable
    }
}

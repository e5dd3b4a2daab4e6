// Stand-in for Unity IAP's PurchaseFailureReason (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        /// <summary>
        /// Unity IAP has more reasons, such as UserCancelled and Unknown.
        /// </summary>
        ProductUnavailable,
        PaymentDeclined,
        ExistingPurchasePending
    }
}

// Stand-in for Unity IAP's PurchaseProcessingResult (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }
}

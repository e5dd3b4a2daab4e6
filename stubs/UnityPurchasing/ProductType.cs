// Stand-in for Unity IAP's ProductType (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable
    }
}

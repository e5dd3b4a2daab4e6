// Stand-in for Unity IAP's IPurchasingModule (UnityEngine.Purchasing.Extension), a plain stand-in: the store a configuration is built for.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
        AppStore Store { get; }
    }
}

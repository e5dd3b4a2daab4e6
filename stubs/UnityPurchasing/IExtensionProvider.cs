// Stand-in for Unity IAP's IExtensionProvider (UnityEngine.Purchasing), a plain stand-in: no store extensions.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
    }
}

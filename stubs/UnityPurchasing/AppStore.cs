// Stand-in for Unity IAP's AppStore (UnityEngine.Purchasing), a plain stand-in.
namespace UnityEngine.Purchasing
{
    public enum AppStore
    {
        GooglePlay
    }
}

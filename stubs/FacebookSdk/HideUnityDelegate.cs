// Stand-in for the Facebook SDK's HideUnityDelegate (Facebook.Unity), a plain stand-in.
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}

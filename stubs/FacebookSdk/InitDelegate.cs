// Stand-in for the Facebook SDK's InitDelegate (Facebook.Unity), a plain stand-in.
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}

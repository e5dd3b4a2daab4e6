/*
 * Native client query that returns the network status as a string.
 */
namespace Evmefen.Framework.Platform.NativeClient
{
    public interface IPrilazaNativeClient
    {
        string GetNetworkStatus();
    }
}

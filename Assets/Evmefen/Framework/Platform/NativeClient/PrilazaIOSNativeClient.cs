/*
 * Queries network status through the native plugin and shortens the mobile form; for example,
 * "MOBILE/ CTRadioAccessTechnologyLTE" becomes "MOBILE/LTE". Any other result is returned
 * unchanged.
 */
namespace Evmefen.Framework.Platform.NativeClient
{
    using System.Runtime.InteropServices;

    public class PrilazaIOSNativeClient : IPrilazaNativeClient
    {
        private const string IosMobileString = "MOBILE/ CTRadioAccessTechnology";

        public PrilazaIOSNativeClient()
        {
        }

        [DllImport("__Internal")]
        private static extern string PrilazaNativeClientGetNetworkStatus();

        public string GetNetworkStatus()
        {
            var result = PrilazaNativeClientGetNetworkStatus();

            if( result.StartsWith(IosMobileString) )
            {
                result = "MOBILE/" + result.Substring(IosMobileString.Length);
            }

            return result;
        }
    }
}

/*
 * Resolves the server, proxy and asset bundle URLs, each preferring a value stored in player prefs
 * and otherwise the one from the global settings file. The server URL also has an in-memory
 * override that is checked before both. The setters write to player prefs, and ResetUrls empties
 * the stored values so the getters fall back to the settings file.
 */
namespace Evmefen.Prilaza.Platform.Settings
{
    using Shared.InversionOfControl;

    public class ServerUrls : IServerUrls
    {
        /// <summary>
        /// Static, so a temporary server URL set through any instance is seen by all instances for
        /// the rest of the process.
        /// </summary>
        private static string serverUrlCache;
        public string GetServerUrl()
        {
            // For example, after SetServerUrl("a", false) this returns "a" even if prefs hold a
            // different URL.
            if (!string.IsNullOrEmpty(serverUrlCache))
            {
                return serverUrlCache;
            }

            var serverUrl = IoC.Get<IPritatorPlayerPrefs>().GetServerUrl();
            if (!string.IsNullOrEmpty(serverUrl))
            {
                return serverUrl;
            }

            return GameSettings.Global.LoginServerUrl;
        }

        public string GetAssetbundleUrl()
        {
            var assetbundleUrl = IoC.Get<IPritatorPlayerPrefs>().GetAssetBundleUrl();
            if (!string.IsNullOrEmpty(assetbundleUrl))
            {
                return assetbundleUrl;
            }

            return GameSettings.Global.AssetBundleRequestUrl;
        }

        public string GetProxyUrl()
        {
            var serverProxyUrl = IoC.Get<IPritatorPlayerPrefs>().GetServerProxyUrl();
            if (!string.IsNullOrEmpty(serverProxyUrl))
            {
                return serverProxyUrl;
            }

            return GameSettings.Global.LoginProxyServerUrl;
        }

        public void SetServerUrl(string serverUrl, bool setToPermament)
        {
            // With setToPermament false the URL is held only in memory and is not written to
            // prefs.
            if (setToPermament)
            {
                IoC.Get<IPritatorPlayerPrefs>().SetServerUrl(serverUrl);
            }
            else
            {
                serverUrlCache = serverUrl;
            }
        }

        public void SetProxyUrl(string proxyUrl)
        {
            IoC.Get<IPritatorPlayerPrefs>().SetServerProxyUrl(proxyUrl);
        }

        public void SetAssetbundleUrl(string assetbundleUrl)
        {
            IoC.Get<IPritatorPlayerPrefs>().SetAssetBundleUrl(assetbundleUrl);
        }

        public void ResetUrls()
        {
            IoC.Get<IPritatorPlayerPrefs>().SetServerUrl(string.Empty);
            IoC.Get<IPritatorPlayerPrefs>().SetAssetBundleUrl(string.Empty);
            IoC.Get<IPritatorPlayerPrefs>().SetServerProxyUrl(string.Empty);
        }
    }
}

/*
 * Keeps server, asset bundle and proxy URL overrides in player preferences. Each getter returns
 * the stored value, or the GameSettings.Global default when that value is null or empty. Setters
 * write straight to preferences, and ResetUrls stores empty strings, which the getters then treat
 * as unset.
 */
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Settings
{
	public class ServerUrlsDebug : IServerUrls {
		
		public string GetServerUrl()
		{
			var prefsServerUrl = IoC.Get<IPritatorPlayerPrefs>().GetServerUrl();
			if (!string.IsNullOrEmpty(prefsServerUrl))
			{
				return prefsServerUrl;
			}
			else
			{
				return GameSettings.Global.LoginServerUrl;
			}
		}
		
		
		public string GetAssetbundleUrl()
		{
			var prefsServerUrl = IoC.Get<IPritatorPlayerPrefs>().GetAssetBundleUrl();
			if (!string.IsNullOrEmpty(prefsServerUrl))
			{
				return prefsServerUrl;
			}
			else
			{
				return GameSettings.Global.AssetBundleRequestUrl;
			}
			
		}

		public string GetProxyUrl()
		{
			var prefsServerUrl = IoC.Get<IPritatorPlayerPrefs>().GetServerProxyUrl();
			if (!string.IsNullOrEmpty(prefsServerUrl))
			{
				return prefsServerUrl;
			}
			else
			{
				return GameSettings.Global.LoginProxyServerUrl;
			}
		}

		public void SetServerUrl(string serverUrl, bool setToPermament) {
			IoC.Get<IPritatorPlayerPrefs>().SetServerUrl(serverUrl);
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
			SetServerUrl(string.Empty, true);
			SetAssetbundleUrl(string.Empty);
			SetProxyUrl(string.Empty);
		}
	}
}

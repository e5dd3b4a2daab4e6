/*
 * Keeps server, asset bundle and proxy URL overrides only in this object's fields. Each getter
 * falls back to the GameSettings.Global default while its field is null or empty, and ResetUrls
 * nulls all three so the defaults apply again. The setToPermament argument is not read.
 */
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Settings
{
	public class ServerUrlsRelease : IServerUrls {
		
		private string serverUrl;
		private string assetBundleUrl;
		private string proxyUrl;
		
		public string GetServerUrl()
		{
			if (!string.IsNullOrEmpty(serverUrl))
			{
				return serverUrl;
			}
			else
			{
				return GameSettings.Global.LoginServerUrl;
			}
		}

		public void SetServerUrl(string serverUrl, bool setToPermament) {
			this.serverUrl = serverUrl;
		}

		public string GetAssetbundleUrl()
		{
			if (!string.IsNullOrEmpty(assetBundleUrl))
			{
				return assetBundleUrl;
			}
			else
			{
				return GameSettings.Global.AssetBundleRequestUrl;
			}
		}

		public void SetAssetbundleUrl(string assetbundleUrl)
		{
			this.assetBundleUrl = assetbundleUrl;
		}

		public string GetProxyUrl()
		{
			if (!string.IsNullOrEmpty(proxyUrl))
			{
				return proxyUrl;
			}
			else
			{
				return GameSettings.Global.LoginProxyServerUrl;
			}
		}

		public void SetProxyUrl(string proxyUrl)
		{
			this.proxyUrl = proxyUrl;
		}

		public void ResetUrls()
		{
			serverUrl = assetBundleUrl = proxyUrl = null;
		}
	}
}

/*
 * Gets and sets the server, proxy and asset-bundle URLs. Only the server setter takes a
 * setToPermament flag, and ResetUrls is a separate call.
 */
namespace Evmefen.Prilaza.Platform.Settings
{
    public interface IServerUrls
    {
        string GetServerUrl();
        void SetServerUrl(string serverUrl, bool setToPermament);
        
        string GetProxyUrl();
        void SetProxyUrl(string proxyUrl);
		
        string GetAssetbundleUrl();
        void SetAssetbundleUrl(string assetbundleUrl);
		
        void ResetUrls();
    }
}

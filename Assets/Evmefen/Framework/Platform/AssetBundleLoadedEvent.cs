/*
 * Event payload naming the asset bundle that has finished loading.
 */
namespace Evmefen.Framework.Platform
{
    public class AssetBundleLoadedEvent
    {
        public string AssetBundleName { get; set; }
    }
}

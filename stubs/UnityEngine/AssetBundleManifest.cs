// Stand-in for Unity's AssetBundleManifest: the list of asset bundles, which is empty here (no bundles to download).
namespace UnityEngine
{
    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles()
        {
            return new string[0];
        }

        /// <summary>
        /// Default hash here; Unity returns the bundle's hash.
        /// </summary>
        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            return new Hash128();
        }
    }
}

// Stand-in for the AssetBundleManager sample's AssetBundleLoadManifestOperation (AssetBundles), a plain stand-in.
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperation
    {
        internal AssetBundleLoadManifestOperation(string assetBundleName, string assetName)
            : base(assetBundleName, assetName, typeof(AssetBundleManifest))
        {
        }
    }
}

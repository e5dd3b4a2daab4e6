// Stand-in for the AssetBundleManager sample's LoadedAssetBundle (AssetBundles), a plain stand-in.
using UnityEngine;

namespace AssetBundles
{
    public class LoadedAssetBundle
    {
        public AssetBundle m_AssetBundle;
    }
}

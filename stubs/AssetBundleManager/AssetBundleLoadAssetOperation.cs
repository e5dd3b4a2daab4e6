// Stand-in for the AssetBundleManager sample's AssetBundleLoadAssetOperation (AssetBundles), a plain stand-in: done at once, its asset is Resources' asset at AssetBundles/<bundle>/<asset> (a blank placeholder unless that file is there).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetBundles
{
    public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        private readonly Object asset;

        internal AssetBundleLoadAssetOperation(string assetBundleName, string assetName, Type type)
        {
            asset = Resources.Load("AssetBundles/" + assetBundleName + "/" + assetName, type);
        }

        public T GetAsset<T>() where T : Object
        {
            return asset as T;
        }

        public override bool IsDone()
        {
            return true;
        }
    }
}

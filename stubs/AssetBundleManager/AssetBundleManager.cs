// Stand-in for Unity's AssetBundleManager sample (AssetBundles), a plain stand-in: there are no bundles to download; the manifest is the engine's blank one, a bundle asked for fails to load, an asset asked for is a placeholder (see AssetBundleLoadAssetOperation).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
    public class AssetBundleManager
    {
        private const string ManifestBundleName = "AssetBundles";

        private static readonly Dictionary<string, string> downloadingErrors = new Dictionary<string, string>();

        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        public static AssetBundleLoadManifestOperation Initialize()
        {
            var operation = new AssetBundleLoadManifestOperation(ManifestBundleName, "AssetBundleManifest");
            AssetBundleManifestObject = operation.GetAsset<AssetBundleManifest>();
            return operation;
        }

        public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            downloadingErrors.TryGetValue(assetBundleName, out error);
            return null;
        }

        public static IEnumerator LoadAssetBundle(string assetBundleName, Action<LoadedAssetBundle> successAction, Action<string> failureAction)
        {
            LoadAssetBundle(assetBundleName);
            string error;
            GetLoadedAssetBundle(assetBundleName, out error);
            failureAction(error);
            yield break;
        }

        public static void UnloadAssetBundle(string assetBundleName)
        {
            // No bundle is ever loaded, so there is none to unload.
        }

        public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            return new AssetBundleLoadAssetOperation(assetBundleName, assetName, type);
        }

        protected static void LoadAssetBundle(string assetBundleName)
        {
            downloadingErrors[assetBundleName] = "There are no asset bundles to download: " + assetBundleName;
        }
    }
}

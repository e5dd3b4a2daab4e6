/*
 * Helper coroutines for asset bundles. DownloadAssetBundle returns an already-loaded bundle at
 * once, or starts loading it and polls each frame until it appears or an error is reported. It
 * then calls the success or failure delegate. LoadAssetBundle loads one asset of type T
 * asynchronously and passes it, or null, to a callback.
 */
using System;
using System.Collections;
using AssetBundles;
using Evmefen.Prilaza.Platform.Flags;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Music;
using Evmefen.Framework.Platform.Sound;
using Evmefen.Shared.Contract;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
    public class AssetBundleHelper : AssetBundleManager
    {
        public static IEnumerator DownloadAssetBundle(string assetbundleName,
            Action<LoadedAssetBundle> successAction, Action<string> failureAction)
        {
            Debug.Log("Load asset bundle " + assetbundleName);

            string error;
            var assetbundle = GetLoadedAssetBundle(assetbundleName, out error);

            // A loaded entry whose inner AssetBundle is null counts as not loaded and is requested
            // again.
            if (assetbundle != null && assetbundle.m_AssetBundle != null && string.IsNullOrEmpty(error))
            {
                successAction(assetbundle);
            }
            else
            {
                LoadAssetBundle(assetbundleName);
                assetbundle = GetLoadedAssetBundle(assetbundleName, out error);

                // Polls once per frame; the loop ends when the bundle appears or an error string
                // is reported.
                while (assetbundle == null && string.IsNullOrEmpty(error))
                {
                    yield return null;
                    assetbundle = GetLoadedAssetBundle(assetbundleName, out error);
                }

                if (string.IsNullOrEmpty(error))
                {
                    // The bundle is looked up again here, so success receives the entry as it
                    // stands after the wait.
                    successAction(GetLoadedAssetBundle(assetbundleName, out error));
                }
                else
                {
                    failureAction(error);
                }
            }
            yield return null;
        }

        public static IEnumerator LoadAssetBundle<T>(string assetBundleName, string assetName,
            Action<T> assetLoadedCallback) where T : UnityEngine.Object
        {
            AssetBundleLoadAssetOperation request = LoadAssetAsync(assetBundleName, assetName, typeof (T));

            // Yielding the operation makes the coroutine wait until the asset load finishes.
            yield return request;

            // When no operation was created, the callback receives null, so callers must handle a
            // missing asset.
            if (request == null)
            {
                Debug.LogError(string.Format("AssetBundle {0} cold not be found", assetBundleName));
                assetLoadedCallback(null);
                yield break;
            }

            T loadedGameObject = request.GetAsset<T>();
            if (assetLoadedCallback != null)
            {
                assetLoadedCallback(loadedGameObject);
            }
        }
    }
}

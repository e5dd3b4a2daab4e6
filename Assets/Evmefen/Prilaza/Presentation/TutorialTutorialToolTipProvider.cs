/*
 * Loads one of two tooltip prefabs from the "assets" bundle, chosen by the anchor flag, on a
 * coroutine hosted by the Bootstrap singleton. The first request for an asset name loads the
 * prefab and caches it in static storage, while requests arriving meanwhile wait frame by frame
 * and then use the cache. Every caller gets a fresh instance.
 */
namespace Evmefen.Prilaza.Presentation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using AssetBundles;
	using UnityEngine;

	using Evmefen.Framework.Platform;
	
	public class TutorialTutorialToolTipProvider : ITutorialToolTipProvider
	{
		private static readonly List<string> CurrentTutorialToolTipInLoadProcessList = new List<string>();
		private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();

		public void Get(bool anchorUpOrDown, Action<GameObject> callback)
		{
			// True selects the anchor-up variant and false the plain tooltip.
			string assetName = anchorUpOrDown ? "TutorialToolTipAnchorUp" : "TutorialToolTip";
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(LoadToolTip(assetName, callback));
		}

		private IEnumerator LoadToolTip(string assetName, Action<GameObject> callback)
		{
			while (CurrentTutorialToolTipInLoadProcessList.Contains(assetName))
			{
				yield return null;
			}

			if (Cache.ContainsKey(assetName))
			{
				callback(UnityEngine.Object.Instantiate(Cache[assetName]));
				yield break;
			}

			AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync("assets", assetName, typeof(GameObject));
			CurrentTutorialToolTipInLoadProcessList.Add(assetName);

			yield return request;

			GameObject asset = request.GetAsset<GameObject>();
			Cache.Add(assetName, asset);
			CurrentTutorialToolTipInLoadProcessList.Remove(assetName);

			callback(UnityEngine.Object.Instantiate(asset));
		}
	}
}

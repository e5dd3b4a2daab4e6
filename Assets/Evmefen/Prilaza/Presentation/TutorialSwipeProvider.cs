/*
 * Loads the swipe gesture prefab for a TutorialSwipeType from the "assets" bundle on a coroutine
 * hosted by the Bootstrap singleton. Loaded prefabs are cached in static per-name storage, and
 * concurrent requests for the same name wait until the first load completes. Each caller gets a
 * new instance; if that instance has a TutorialSwipe component, its type is set before the
 * callback so the animation matches.
 */
namespace Evmefen.Prilaza.Presentation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using AssetBundles;
	using UnityEngine;

	using Evmefen.Framework.Platform;
	
	public class TutorialSwipeProvider : ITutorialSwipeProvider
	{
		private const string AssetName = "SwipeGesture";

		private static readonly List<string> CurrentSwipeInLoadProcessList = new List<string>();
		private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();

		public void Get(TutorialSwipeType swipeType, Action<GameObject> callback)
		{
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(LoadSwipe(swipeType, callback));
		}

		private IEnumerator LoadSwipe(TutorialSwipeType swipeType, Action<GameObject> callback)
		{
			string swipeName = swipeType.ToString();
			// The asset name is the fixed prefix plus the enum member name, so each swipe type
			// maps to its own prefab.
			string swipeAssetName = AssetName + swipeName;
			
			while (CurrentSwipeInLoadProcessList.Contains(swipeAssetName))
			{
				yield return null;
			}

			if (Cache.ContainsKey(swipeAssetName))
			{
				callback(UnityEngine.Object.Instantiate(Cache[swipeAssetName]));
				yield break;
			}

			AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync("assets", swipeAssetName, typeof(GameObject));
			CurrentSwipeInLoadProcessList.Add(swipeAssetName);

			yield return request;

			GameObject asset = request.GetAsset<GameObject>();
			Cache.Add(swipeAssetName, asset);
			CurrentSwipeInLoadProcessList.Remove(swipeAssetName);

			GameObject gameObject = UnityEngine.Object.Instantiate(asset);
			TutorialSwipe swipe = gameObject.GetComponent<TutorialSwipe>();

			if (swipe != null)
			{
				swipe.SetTutorialSwipeType(swipeType);
			}

			callback(gameObject);
		}
	}
}

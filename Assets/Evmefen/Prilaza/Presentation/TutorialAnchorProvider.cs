/*
 * Loads tutorial anchor prefabs by name from the "assets" bundle on a coroutine hosted by the
 * Bootstrap singleton, and gives each caller its own instantiated copy. Loaded prefabs are cached
 * in a static dictionary shared by all instances. A static in-progress list makes concurrent
 * requests for the same name wait frame by frame, then take the cached prefab.
 */
namespace Evmefen.Prilaza.Presentation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using AssetBundles;
	using UnityEngine;

	using Evmefen.Framework.Platform;

	public class TutorialAnchorProvider : ITutorialAnchorProvider
	{
		private static readonly List<string> CurrentArrowsInLoadProcessList = new List<string>();
		private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();

		public void Get(string tutorialAnchorName, Action<GameObject> callback)
		{
			// A null or empty name is logged and answered with null at once, without starting a
			// coroutine.
			if (String.IsNullOrEmpty(tutorialAnchorName))
			{
				Debug.LogError("No TutorialAnchor name is given.");
				callback(null);
				return;
			}

			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(LoadTutorialAnchor(tutorialAnchorName, callback));
		}

		private IEnumerator LoadTutorialAnchor(string tutorialAnchorName, Action<GameObject> callback)
		{
			while (CurrentArrowsInLoadProcessList.Contains(tutorialAnchorName))
			{
				yield return null;
			}

			if (Cache.ContainsKey(tutorialAnchorName))
			{
				callback(UnityEngine.Object.Instantiate(Cache[tutorialAnchorName]));
				yield break;
			}

			AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync("assets", tutorialAnchorName, typeof(GameObject));
			CurrentArrowsInLoadProcessList.Add(tutorialAnchorName);

			yield return request;

			// The name is taken off the in-progress list so that requests waiting on it stop
			// looping and try the load themselves.
			if(request == null)
			{
				Debug.LogError("TutorialAnchor could not be found: " + tutorialAnchorName);
				CurrentArrowsInLoadProcessList.Remove(tutorialAnchorName);
				callback(null);
				yield break;
			}

			GameObject tutorialAnchor = request.GetAsset<GameObject>();
			Cache.Add(tutorialAnchorName, tutorialAnchor);
			CurrentArrowsInLoadProcessList.Remove(tutorialAnchorName);

			callback(UnityEngine.Object.Instantiate(tutorialAnchor));
		}
	}
}

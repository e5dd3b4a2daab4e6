/*
 * Loads tutorial arrow prefabs from the "assets" bundle, keyed by the arrow type's name followed
 * by the color's name, on a coroutine hosted by the Bootstrap singleton. A static cache and
 * in-progress list shared across instances mean each key is loaded once; requests made during that
 * load wait frame by frame, then use the cached prefab. Every caller receives its own instantiated
 * copy.
 */
namespace Evmefen.Prilaza.Presentation
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using AssetBundles;
	using UnityEngine;

	using Evmefen.Framework.Platform;
	
	public class TutorialArrowProvider : ITutorialArrowProvider
	{
		private static readonly List<string> CurrentArrowsInLoadProcessList = new List<string>();
		private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();

		public void Get(TutorialArrowType type, TutorialArrowColor color, Action<GameObject> callback)
		{
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(LoadArrow(type, color, callback));
		}

		private IEnumerator LoadArrow(TutorialArrowType type, TutorialArrowColor color, Action<GameObject> callback)
		{
			string arrowName = type.ToString();
			string arrowColor = color.ToString();
			arrowName += arrowColor;
			
			while (CurrentArrowsInLoadProcessList.Contains(arrowName))
			{
				yield return null;
			}
			
			if (Cache.ContainsKey(arrowName))
			{
				callback(UnityEngine.Object.Instantiate(Cache[arrowName]));
				yield break;
			}

			AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync("assets", arrowName, typeof (GameObject));
			CurrentArrowsInLoadProcessList.Add(arrowName);

			yield return request;

			GameObject prefab = request.GetAsset<GameObject>();
			Cache.Add(arrowName, prefab);
			CurrentArrowsInLoadProcessList.Remove(arrowName);

			callback(UnityEngine.Object.Instantiate(prefab));
		}
	}
}

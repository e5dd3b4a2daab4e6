/*
 * View loader contract with an asset path and name, a settable spawned prefab, a load hook that
 * takes the GameObject, and cleanup.
 */
using UnityEngine;

namespace Evmefen.Framework.Presentation
{
	public interface IViewLoader
	{
		string AssetPath { get; }
		string AssetName { get; }
		GameObject SpawnedPrefab { get; set; }
		void ContentLoaded(GameObject obj);
		void CleanupPrefab();
	}
}

/*
 * Lazily finds the first loaded object of type TSingleton on the first Instance read and caches it
 * in a static field. If none exists, it returns null and searches again on the next read.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	public class SingletonMonoBehaviour <TSingleton> : FullInspector.BaseBehavior
		where TSingleton : FullInspector.BaseBehavior
	{

		protected static TSingleton instance;

		public static TSingleton Instance
		{
			get
			{
				if (instance == null) {
					instance = FindObjectOfType(typeof(TSingleton)) as TSingleton;
					// Unity keeps only root objects alive across scene loads, so a child instance
					// is not marked and may be destroyed with its scene.
					if (instance != null && instance.transform.parent == null) {
						DontDestroyOnLoad(instance);
					}
				}
				return instance;
			}
		}

	}
}

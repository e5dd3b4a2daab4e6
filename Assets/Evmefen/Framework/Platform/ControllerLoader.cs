/*
 * Loads a controller's scene additively and finds controllers in the scenes already loaded.
 * Loading runs as a coroutine on the Bootstrap singleton, so the callback fires only once the
 * scene has finished loading. Sub controllers are found under the game object registered for a
 * guid.
 */
using System;
using System.Collections;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Loads a screen's scene next to the others and finds the controllers in it.
	/// </summary>
	public class ControllerLoader : IControllerLoader
	{
		public void LoadController<TController>(string newScene, Action<TController[]> action, bool offlineMode) where TController : MonoBehaviour, IController
		{
			// The coroutine runs on the Bootstrap singleton because this class is not a
			// MonoBehaviour.
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(this.LoadScene(newScene, action));
		}

		public void FindController<TController>(Action<TController[]> action) where TController : MonoBehaviour, IController
		{
			TController[] controllers = UnityEngine.Object.FindObjectsOfType<TController>();
			action(controllers.Length > 0 ? controllers : new[] { UnityEngine.Object.FindObjectOfType<TController>() });
		}

		public void FindSubController<TSubController>(Action<TSubController> action, Guid guid) where TSubController : MonoBehaviour, ISubController
		{
			// The guid must have been registered beforehand, for example by
			// BaseController.RegisterGuid.
			action(IoC.Get<IGuidToGameObjectProvider>().GetGameObject(guid).GetComponentInChildren<TSubController>());
		}

		private IEnumerator LoadScene<TController>(string sceneName, Action<TController[]> action) where TController : MonoBehaviour, IController
		{
			// Additive mode keeps the scenes that are already loaded.
			yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

			// The controller must sit under the scene's first root object.
			GameObject root = SceneManager.GetSceneByName(sceneName).GetRootGameObjects()[0];
			action(new[] { root.GetComponentInChildren<TController>() });
		}
	}
}

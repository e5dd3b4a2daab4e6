/*
 * Locates controllers that are Unity MonoBehaviours implementing IController and passes the
 * results to callbacks instead of returning them.
 */
using System;
using UnityEngine;
using Evmefen.Framework.Presentation;

namespace Evmefen.Framework.Platform
{
	public interface IControllerLoader
	{
		/// <summary>
		/// Loading by scene name delivers the controllers as an array, and offlineMode is passed
		/// along.
		/// </summary>
		void LoadController<TController>(string newScene, Action<TController[]> action, bool offlineMode) where TController : MonoBehaviour, IController;
		void FindController<TController>(Action<TController[]> action) where TController : MonoBehaviour, IController;
		/// <summary>
		/// Sub-controllers are looked up by Guid and delivered one at a time.
		/// </summary>
		void FindSubController<TSubController>(Action<TSubController> action, Guid guid) where TSubController : MonoBehaviour, ISubController;
	}
}

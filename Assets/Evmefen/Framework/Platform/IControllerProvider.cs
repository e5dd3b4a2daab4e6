/*
 * Hands out a single controller through a callback; the WithoutPushOnStack variant takes no
 * offline flag.
 */
using System;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
	public interface IControllerProvider
	{
		void GetController<TController>(Action<TController> action, bool offlineMode) where TController : MonoBehaviour, IController;
		void GetControllerWithoutPushOnStack<TController>(Action<TController> action) where TController : MonoBehaviour, IController;
	}
}

/*
 * Gives a workflow the controller of its screen. GetController turns the controller type into a
 * scene name, has IControllerLoader load that scene, and passes on the first controller it finds.
 * The find methods only look in what is already loaded.
 */
using System;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Hands a workflow the controller of its screen: the scene named after the controller (without "Controller") is loaded and its controller found.
	/// </summary>
	public class ControllerProvider : IControllerProvider
	{
		/// <summary>
		/// Resolved from IoC on every access, so nothing is cached here.
		/// </summary>
		private IControllerLoader ControllerLoader
		{
			get
			{
				return IoC.Get<IControllerLoader>();
			}
		}

		public void GetController<TController>(Action<TController> action, bool offlineMode) where TController : MonoBehaviour, IController
		{
			// For example, ShopController loads the scene "Shop", and only the first controller
			// found reaches the action.
			this.ControllerLoader.LoadController<TController>(GetSceneName<TController>(), controllers => action(controllers[0]), offlineMode);
		}

		public void GetControllerWithoutPushOnStack<TController>(Action<TController> action) where TController : MonoBehaviour, IController
		{
			// Behaves like GetController with offlineMode set to false.
			this.GetController(action, false);
		}

		public void FindController<TController>(Action<TController> action) where TController : MonoBehaviour, IController
		{
			this.ControllerLoader.FindController<TController>(controllers => action(controllers[0]));
		}

		public void FindSubController<TSubController>(Action<TSubController> action, Guid guid) where TSubController : MonoBehaviour, ISubController
		{
			this.ControllerLoader.FindSubController(action, guid);
		}

		private static string GetSceneName<TController>()
		{
			string name = typeof(TController).Name;
			// "MatchController" gives "Match"; a name without the suffix, such as "Lobby", is used
			// whole.
			return name.EndsWith("Controller") ? name.Substring(0, name.Length - "Controller".Length) : name;
		}
	}
}

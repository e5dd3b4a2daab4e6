/*
 * Reads the network status string from the static GetNetworkStatus method of the plugin Java
 * class, creating a new class handle on every call.
 */
namespace Evmefen.Framework.Platform.NativeClient
{
	using System;
	using UnityEngine;

	public class PrilazaAndroidNativeClient : IPrilazaNativeClient
	{
		private const string ActionClassName = "prilaza.PrilazaAndroidNativeClient";

		public string GetNetworkStatus()
		{
			var mainClass = new AndroidJavaClass(ActionClassName);
			if(mainClass == null)
			{
				throw new Exception("Can't find native java class prilaza.PrilazaAndroidNativeClient. Are you missing a plugin?");
			}

			return mainClass.CallStatic<string>("GetNetworkStatus");
		}
	}
}

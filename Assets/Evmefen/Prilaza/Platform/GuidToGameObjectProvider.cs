/*
 * Maps Guids to the GameObjects registered for them. Lookups of an unknown Guid return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Platform
{
	public class GuidToGameObjectProvider : IGuidToGameObjectProvider
	{
		private readonly Dictionary<Guid, GameObject> gameObjects = new Dictionary<Guid, GameObject>();

		public void RegisterGuid(Guid guid, GameObject gameObject)
		{
			// Registering an existing Guid again overwrites its GameObject.
			this.gameObjects[guid] = gameObject;
		}

		public GameObject GetGameObject(Guid guid)
		{
			GameObject gameObject;
			return this.gameObjects.TryGetValue(guid, out gameObject) ? gameObject : null;
		}
	}
}

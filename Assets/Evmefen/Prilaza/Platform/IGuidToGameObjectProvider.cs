/*
 * Registers Guid-to-GameObject pairs and returns the GameObject for a given Guid.
 */
using System;
using UnityEngine;

namespace Evmefen.Prilaza.Platform
{
	public interface IGuidToGameObjectProvider
	{
		void RegisterGuid(Guid guid, GameObject gameObject);
		GameObject GetGameObject(Guid guid);
	}
}

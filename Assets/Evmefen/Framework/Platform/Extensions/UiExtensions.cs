/*
 * UI helper that checks whether the mouse position is over any raycast-hit UI element.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class UiExtensions
	{
		public static bool IsPointerOverUiObject()
		{
			// Requires a current EventSystem in the scene, and it reads only the mouse position.
			var eventData = new PointerEventData(UnityEngine.EventSystems.EventSystem.current) { position = Input.mousePosition };
			var results = new List<RaycastResult>();
			UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventData, results);
			return results.Count > 0;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class UiExtensions
	{
		public static bool IsPointerOverUiObject()
		{
			var eventData = new PointerEventData(EventSystem.current) { position = Input.mousePosition };
			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(eventData, results);
			return results.Count > 0;
		}
	}
}

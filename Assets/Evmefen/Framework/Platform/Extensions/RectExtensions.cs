/*
 * Draws a rect's four edges as gizmo lines in the z = 0 plane, which is only shown when called
 * from Unity's gizmo drawing callbacks.
 */
using UnityEngine;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class RectExtensions
	{
		public static void DrawGizmoRect(this Rect rect)
		{
			Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMin), new Vector3(rect.xMax, rect.yMin));
			Gizmos.DrawLine(new Vector3(rect.xMax, rect.yMin), new Vector3(rect.xMax, rect.yMax));
			Gizmos.DrawLine(new Vector3(rect.xMax, rect.yMax), new Vector3(rect.xMin, rect.yMax));
			Gizmos.DrawLine(new Vector3(rect.xMin, rect.yMax), new Vector3(rect.xMin, rect.yMin));
		}
	}
}

/*
 * Transform helpers that search descendants by tag, list direct children, and work with
 * RectTransforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class TransformExtensions
	{
		/// <summary>
		/// The search is depth-first: each child is checked, then its descendants, before the next
		/// sibling. The transform itself is never checked, and null means no match.
		/// </summary>
		public static Transform GetChildByTag(this Transform transform, string tag)
		{
			foreach (Transform child in transform)
			{
				if (child.tag == tag)
				{
					return child;
				}

				Transform found = child.GetChildByTag(tag);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}

		public static List<Transform> GetAllImmediateChildren(this Transform transform)
		{
			var children = new List<Transform>();
			foreach (Transform child in transform)
			{
				children.Add(child);
			}

			return children;
		}

		public static RectTransform GetRectTransform(this Transform transform)
		{
			// Null when the transform is not a RectTransform.
			return transform as RectTransform;
		}

		public static void SetRectTransformToZero(this Transform transform)
		{
			// Requires a RectTransform; otherwise rectTransform is null and the next line throws.
			RectTransform rectTransform = transform.GetRectTransform();
			rectTransform.anchoredPosition = Vector2.zero;
			rectTransform.sizeDelta = Vector2.zero;
		}
	}
}

/*
 * Collection helpers for acting on each item and picking a random element.
 */
using System;
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class CollectionExtensions
	{
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		public static T PickRandom<T>(this IList<T> source)
		{
			// The int overload of Range excludes its upper bound, so the index runs from 0 to
			// Count - 1.
			return source[UnityEngine.Random.Range(0, source.Count)];
		}
	}
}

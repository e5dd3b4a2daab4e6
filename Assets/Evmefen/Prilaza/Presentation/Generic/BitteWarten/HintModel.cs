/*
 * Picks a random hint key. Range(0, Count) excludes Count, so every index is valid, and a null or
 * empty list yields an empty string.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Presentation.Generic.BitteWarten
{
	public class HintModel
	{
		public HintModel(List<string> hints)
		{
			this.Hints = hints;
		}

		public List<string> Hints { get; private set; }

		public string GetRandomHint()
		{
			if (this.Hints == null || this.Hints.Count == 0)
			{
				return string.Empty;
			}

			return this.Hints[UnityEngine.Random.Range(0, this.Hints.Count)];
		}
	}
}

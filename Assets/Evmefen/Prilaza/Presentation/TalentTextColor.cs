/*
 * Serializable font, outline and shadow colors used for talent text.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
	[System.Serializable]
	public struct TalentTextColor
	{
		public Color FontColor;
		public Color OutlineColor;
		public Color ShadowColor;
	}
}

/*
 * Color helpers that replace the alpha or the RGB part, and that format RGB as hex.
 */
using UnityEngine;

namespace Evmefen.Framework.Platform.Extensions
{
	public static class ColorExtensions
	{
		public static Color SetAlpha(this Color color, float alpha)
		{
			return new Color(color.r, color.g, color.b, alpha);
		}

		public static Color SetRgb(this Color color, Color rgb)
		{
			return new Color(rgb.r, rgb.g, rgb.b, color.a);
		}

		public static string GetRgbHexString(this Color color)
		{
			// Alpha is left out: (1, 0, 0, 0.5) gives "FF0000".
			return string.Format("{0:X2}{1:X2}{2:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b));
		}

		private static int ToByte(float value)
		{
			// 1.0 maps to 255, and an HDR value such as 1.2 (306) is clamped to 255.
			return Mathf.Clamp(Mathf.RoundToInt(value * 255f), 0, 255);
		}
	}
}

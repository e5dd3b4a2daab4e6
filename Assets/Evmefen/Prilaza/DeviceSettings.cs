namespace Evmefen.Prilaza
{
    using System;
    using UnityEngine;

    public static class DeviceSettings
    {
		/// <summary>
		/// Returns the pixels per cm of the screen.
		/// Falls back to an estimate of 160 DPI when the screen DPI is unknown.
		/// </summary>
		/// <value>The screen pixels per cm.</value>
        public static float ScreenPixelsPerCm
        {
            get
            {
                float areaEstimate = 160.0f;

                float toInch = 2.54f;
                // Unity reports 0 dpi when it is unknown; e.g. 320 dpi gives 320 / 2.54 ≈ 126.0
                // px/cm, and the fallback gives 160 / 2.54 ≈ 63.0.
                return (Math.Abs(Screen.dpi) < Mathf.Epsilon) ? areaEstimate / toInch : Screen.dpi / toInch;
            }
        }
    }
}

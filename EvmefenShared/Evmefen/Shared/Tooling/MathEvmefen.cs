using System;

namespace Evmefen.Shared.Tooling
{
    public static class MathEvmefen
    {
        /// <summary>
        /// Returns the value, limited to min and max (both included).
        /// </summary>
        public static int Clamp(int value, int min, int max)
        {
            // If min > max, min wins: Clamp(5, 10, 3) gives 10.
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Returns whether both values differ by no more than the tolerance.
        /// </summary>
        public static bool RoughlyEqual(float a, float b, float tolerance)
        {
            // A NaN on either side gives false, whatever the tolerance.
            return Math.Abs(a - b) <= tolerance;
        }
    }
}

namespace Evmefen.Framework.Platform.Extensions
{
    public static class FloatExtensions
    {
        /// <summary>
        /// Maps the value from the range [from1, to1] onto the range [from2, to2].
        /// </summary>
        public static float Remap(this float value, float from1, float to1, float from2, float to2)
        {
            // Not clamped, and from1 equal to to1 divides by zero. 5 from [0, 10] onto [0, 100]
            // gives 50.
            return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
        }
    }
}

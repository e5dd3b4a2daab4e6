// Stand-in for Unity's Random: a seedable pseudo-random source.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random source = new System.Random();

        public static void InitState(int seed)
        {
            source = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : source.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Never reaches max here; Unity's float Range includes max.
            return min + (float)source.NextDouble() * (max - min);
        }
    }
}

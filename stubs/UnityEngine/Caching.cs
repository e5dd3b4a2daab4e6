// Stand-in for Unity's Caching: no asset bundle is ever cached.
namespace UnityEngine
{
    public static class Caching
    {
        /// <summary>
        /// Always false here; Unity checks its cache.
        /// </summary>
        public static bool IsVersionCached(string url, Hash128 hash)
        {
            return false;
        }
    }

    public struct Hash128
    {
    }
}

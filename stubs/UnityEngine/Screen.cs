// Stand-in for Unity's Screen: a fixed phone-sized screen.
namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// These can be set here, while Unity's screen size and dpi are read-only.
        /// </summary>
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;

        public static float dpi { get; set; } = 420f;
    }
}

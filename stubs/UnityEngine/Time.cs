// Stand-in for Unity's Time: game time advanced by the frame loop (EngineLoop), not by the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        /// <summary>
        /// Here this advances by the frame delta, while Unity's realtimeSinceStartup follows the
        /// real clock even within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }

        public static int frameCount { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float delta)
        {
            frameCount++;
            deltaTime = delta * timeScale;
            time += deltaTime;
            unscaledDeltaTime = delta;
            unscaledTime += delta;
            realtimeSinceStartup += delta;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}

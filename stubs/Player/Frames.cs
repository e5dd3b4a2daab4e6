// The stand-in player for Unity's part: runs the engine's frames at a fixed step, and until the game is idle.
namespace Prilaza.Player
{
    using System;
    using System.Reflection;
    using UnityEngine;

    public static class Frames
    {
        public const float Step = 1f / 30f;

        // Idle: this many frames in a row after which no request is in flight (the frame itself waits for the ones it saw).
        private const int QuietFrames = 10;

        // A game that keeps asking the server is left after 30 s of game time.
        private const int MostFrames = 900;

        public static void Settle()
        {
            int quiet = 0;
            for (int i = 0; i < MostFrames && quiet < QuietFrames; i++)
            {
                Guarded(() => EngineLoop.Frame(Step));
                quiet = EngineLoop.RequestsInFlight == 0 ? quiet + 1 : 0;
            }
        }

        // As on a device, a wait's frames take their time on the clock too (the game reads the clock as well as its frames' time);
        // off, the frames run at once (the tests).
        public static bool RealTime { get; set; }

        public static void RunFor(float seconds)
        {
            int count = (int)Math.Round(seconds / Step);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < count; i++)
            {
                Guarded(() => EngineLoop.Frame(Step));
                int ahead = (int)((i + 1) * Step * 1000 - clock.ElapsedMilliseconds);
                if (RealTime && ahead > 0)
                {
                    System.Threading.Thread.Sleep(ahead);
                }
            }
        }

        // What the game throws is logged (standard error), as Unity logs it, and the player goes on.
        public static Exception Guarded(Action action)
        {
            try
            {
                action();
                return null;
            }
            catch (Exception e)
            {
                var thrown = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogException(thrown);
                return thrown;
            }
        }
    }
}

// The stand-in player for Unity's part: starts the game server stand-in, makes the first scene's object (Bootstrap), runs frames and plays the typed commands from standard input.
namespace Prilaza.Player
{
    using System;
    using Evmefen.Prilaza.Presentation;
    using Prilaza.Server;
    using UnityEngine;

    public static class Program
    {
        public static int Main(string[] args)
        {
            var server = new GameServer();
            // The server's time runs with the frames' time, as a wait lets the game's time pass.
            DateTime started = DateTime.UtcNow;
            server.State.Clock = () => started + TimeSpan.FromSeconds(Time.realtimeSinceStartup);
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The game server stand-in did not start on port " + server.Port + ": " + e.Message);
                server = null;
            }

            // The ad network has a rewarded video only when the player is started with PRILAZA_AD_AVAILABLE=1.
            IronSource.RewardedVideoAvailable = Environment.GetEnvironmentVariable("PRILAZA_AD_AVAILABLE") == "1";

            // The first scene holds the Bootstrap object; the engine makes a scene's component on first ask.
            Frames.Guarded(() => EngineLoop.CreatePlaceholder("Bootstrap").GetComponent<Bootstrap>());
            Frames.Settle();

            Frames.RealTime = true;
            var commands = new Commands(Console.Out) { Server = server };
            string line;
            while ((line = Console.In.ReadLine()) != null && commands.Run(line))
            {
                Frames.Settle();
            }

            if (server != null)
            {
                server.Stop();
            }

            return 0;
        }
    }
}

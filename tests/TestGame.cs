namespace Prilaza.Tests
{
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using Evmefen.Framework.Application;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;

    /// <summary>
    /// A new game in this test process, as a new start of the program would have it: the engine, IoC and the list of
    /// running workflows empty (a reboot waits until no workflow but the bootstrap's runs; an earlier test's are gone), and
    /// no touch recognizer of an earlier game (a touch would reach it first).
    /// </summary>
    public static class TestGame
    {
        public static void Reset()
        {
            EngineLoop.Reset();
            IoC.Clear();
            ((IList)typeof(BaseWorkflow).GetField("AllRunningWorkflows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IList)typeof(TouchKit).GetField("recognizers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        /// <summary>
        /// The game from its start, as the player program starts it, the club named (a new club is asked first), then the lines.
        /// </summary>
        public static void Start(GameServer server, TextWriter output, params string[] lines)
        {
            Reset();
            EngineLoop.CreatePlaceholder("Bootstrap").GetComponent<Bootstrap>();
            EngineLoop.RunFor(5f, 1f / 30f);
            Frames.Settle();
            if (string.IsNullOrEmpty(server.State.Club.TeamName))
            {
                Play(output, "type ClubnameInput FC Test", "click SetClubnameButton", "wait 2");
            }

            Play(output, lines);
        }

        /// <summary>
        /// The player's lines, each followed by the frames until the game is idle.
        /// </summary>
        public static void Play(TextWriter output, params string[] lines)
        {
            var commands = new Commands(output);
            foreach (string line in lines)
            {
                commands.Run(line);
                Frames.Settle();
            }
        }

        public static string Screen()
        {
            var screen = new StringWriter();
            ScreenPrinter.Print(screen);
            return screen.ToString();
        }
    }
}

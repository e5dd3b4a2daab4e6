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
            // Both private static lists are found by name. If a field is renamed, GetField returns
            // null and Reset throws NullReferenceException.
            EngineLoop.Reset();
            IoC.Clear();
            ((IList)typeof(BaseWorkflow).GetField("AllRunningWorkflows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            ((IList)typeof(TouchKit).GetField("recognizers", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }

        /// <summary>
        /// The program's start as the player program makes it: the Bootstrap object of a new game, and its loading.
        /// </summary>
        public static void Boot()
        {
            Reset();
            // Creating the object starts the bootstrap. The frames after it give its loading time,
            // then the game runs until it is idle.
            EngineLoop.CreatePlaceholder("Bootstrap").GetComponent<Bootstrap>();
            EngineLoop.RunFor(5f, Frames.Step);
            Frames.Settle();
        }

        /// <summary>
        /// The game from its start, as the player program starts it, the club named (a new club is asked first), then the lines.
        /// </summary>
        public static void Start(GameServer server, params string[] lines)
        {
            Boot();
            // A new club has no name, and the game asks for one before anything else.
            if (string.IsNullOrEmpty(server.State.Club.TeamName))
            {
                Play("type ClubnameInput FC Test", "click SetClubnameButton", "wait 2");
            }

            Play(lines);
        }

        /// <summary>
        /// The player's lines, each followed by the frames until the game is idle and a second (a screen's transition); what
        /// they printed.
        /// </summary>
        public static string Play(params string[] lines)
        {
            return Play(null, lines);
        }

        /// <summary>
        /// The lines with the player's server commands (`server stop`, `server slow 1`...) on the given server.
        /// </summary>
        public static string Play(GameServer server, params string[] lines)
        {
            var printed = new StringWriter();
            var commands = new Commands(printed) { Server = server };
            foreach (string line in lines)
            {
                commands.Run(line);
                // Until idle, then another second for a screen's transition, so the next line
                // finds the new screen.
                Frames.Settle();
                Frames.RunFor(1f);
            }

            return printed.ToString();
        }

        public static string Screen()
        {
            var screen = new StringWriter();
            ScreenPrinter.Print(screen);
            return screen.ToString();
        }
    }
}

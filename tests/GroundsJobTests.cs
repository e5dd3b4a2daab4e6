namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The club grounds' jobs (J04-J09, J27, J29) from the program's start, played as the player plays them.
    /// </summary>
    public class GroundsJobTests : IDisposable
    {
        private readonly GameServer server = new GameServer();
        private readonly StringWriter log = new StringWriter();

        public GroundsJobTests()
        {
            EngineLoop.Reset();
            IoC.Clear();
            server.Start();
            Console.SetError(log);
            EngineLoop.CreatePlaceholder("Bootstrap").GetComponent<Bootstrap>();
            Frames.Settle();
            Frames.RunFor(1f);
        }

        public void Dispose()
        {
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
            server.Stop();
        }

        /// <summary>
        /// Plays the player's command lines and gives what they printed.
        /// </summary>
        private string Play(params string[] lines)
        {
            var output = new StringWriter();
            var commands = new Commands(output);
            foreach (string line in lines)
            {
                commands.Run(line);
                Frames.Settle();
            }

            return output.ToString();
        }

        [Fact]
        public void J04_Clubname_MistakesShowTheErrorThenTheNameIsSet()
        {
            string screen = Play("click SetClubnameButton", "type ClubnameInput FC", "click SetClubnameButton", "screen",
                "type ClubnameInput FC Nachbarort", "click SetClubnameButton", "screen");
            Assert.Contains("UserFeedback  \"_INTERFACE_CONTENT_CLUBNAME_SETZEN_ZU_KURZ_\"", screen);
            Assert.Contains("UserFeedback  \"_INTERFACE_CONTENT_CLUBNAME_SETZEN_VERGEBEN_\"", screen);
            Assert.Equal(1, log.ToString().Split(new[] { "/Team/SetClubname" }, StringSplitOptions.None).Length - 1);

            screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "screen");
            Assert.DoesNotContain("ClubnameView", screen);
            Assert.Equal("FC Test", IoC.Get<IClubnameRepository>().Get());
            Assert.Equal("FC Test", server.State.Club.TeamName);
            Assert.DoesNotContain("Exception", log.ToString());
        }
    }
}

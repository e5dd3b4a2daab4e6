namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The match jobs as the player reaches them from the program's start: the world cup from the HUD, its match screen
    /// and the match started at the server stand-in; the rules of the match report that they rest on.
    /// </summary>
    public class MatchJobTests
    {
        private static string Play(GameServer server, params string[] lines)
        {
            TestGame.Reset();
            server.Start();
            EngineLoop.CreatePlaceholder("Bootstrap").GetComponent<Bootstrap>();
            EngineLoop.RunFor(4f, 1f / 30f);
            var output = new StringWriter();
            var commands = new Commands(output);
            foreach (string line in new[] { "type ClubnameInput FC Test", "click SetClubnameButton", "wait 1" }.Concat(lines))
            {
                commands.Run(line);
            }

            return output.ToString();
        }

        [Fact]
        public void WorldCupMatch_FromTheHud_ShowsTheMatchScreenAndStartsTheMatchAtTheServer()
        {
            var server = new GameServer();
            try
            {
                string screen = Play(server, "click WeltpokalButton", "wait 2", "click SpielStartenButton", "wait 3", "screen",
                    "click SpielStartenView.StartMatch", "wait 3", "screen");

                // J19: my lineup and the opponent, then J20's intro of the started match
                Assert.Contains("HeaderLabel  \"FC Test\"", screen);
                Assert.Contains("GegnerName  \"FC Nachbarort\"", screen);
                Assert.Contains("SpielberichtIntro", screen);
                var user = server.State.Club.WeltpokalUser;
                Assert.Single(user.WeltpokalHistory.Entries);
                Assert.Single(server.State.Spielberichte);
                Assert.Equal(1, IoC.Get<IWeltpokalUserRepository>().GetUserWrapper().PlayedGames);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ServerReport_EachGoalIsAMoveOfThreePhases_WhoseShotTheReportReadsAsTheScorer()
        {
            var state = new GameServer().State;
            var gegner = state.Club.WeltpokalUser.WeltpokalGegenspieler;
            var bericht = MatchHandlers.Spiel(state, state.Club.WeltpokalMatchplan, gegner);

            Assert.Equal(MatchState.Running, bericht.State);
            Assert.Equal(bericht.HeimTore + bericht.AuswaertsTore, bericht.Events.Count(x => x.SpielzugEventType == SpielzugEventType.Tor));
            foreach (var tor in bericht.Events)
            {
                Assert.Equal(3, tor.Phases.Count);
                SpielberichtFussballspieler schuetze = new SpielzugRepository().GetTorschuetze(bericht, tor);
                Assert.NotNull(schuetze);
                var team = tor.Spielzug == Spielzug.HeimSpielzug ? bericht.HeimTeam : bericht.AuswaertsTeam;
                Assert.Contains(team, x => x.Id == schuetze.Id);
            }
        }
    }
}

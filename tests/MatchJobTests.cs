/*
 * End-to-end tests for the match flows. Each test starts its own in-process GameServer, drives the
 * game client through TestGame with script lines ("click …", "wait …") and reads the screen back
 * as text. Assertions then check both that text and the server's State, which tests also edit
 * directly to set up a case. Start must run before Play or Screen, because it hands the running
 * server to TestGame. Spiele calls route handlers straight on the server state to advance it
 * without going through the UI.
 */
namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Ligasystem;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The match jobs as the player reaches them from the program's start: the world cup and the league from the HUD,
    /// the match screen, the match report's start, the league's season reward, the world cup stage's goals, extra matches,
    /// history and season end.
    /// </summary>
    public class MatchJobTests : IDisposable
    {
        // the lootbox's cards, turned as its animation's events turn them, until it closes
        private static readonly string[] LootboxOeffnen =
        {
            "wait 3", "click ClaimLootboxView.ShowNextCard", "click ClaimLootboxView.SetupCard", "click ClaimLootboxView.NextCardReadyEvent", "click ClaimLootboxView.SpitCard",
            "click ClaimLootboxView.ShowNextCard", "click ClaimLootboxView.SetupCard", "click ClaimLootboxView.NextCardReadyEvent", "click ClaimLootboxView.SpitCard", "wait 1"
        };

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a server of its own whose
        /// State it can read and change freely.
        /// </summary>
        private readonly GameServer server = new GameServer();

        public MatchJobTests()
        {
            // The server has to be running before any Start call passes it to TestGame.
            server.Start();
        }

        public void Dispose()
        {
            // Runs after each test: the game is reset and the server stopped, so the next test's
            // instance begins with neither left over.
            TestGame.Reset();
            server.Stop();
        }

        [Fact]
        public void WorldCupMatch_FromTheHud_ShowsTheMatchScreen_StartsAtTheServer_AndTheReportKicksOff()
        {
            Start("click WeltpokalButton", "wait 2", "click SpielStartenButton", "wait 3");
            // The match screen is captured before Play moves on, so the two assertions after it
            // check this screen and not the report.
            string matchScreen = Screen();
            Play("click SpielStartenView.StartMatch", "wait 20", "click AnpfiffButton", "wait 0.5");

            Assert.Contains("HeaderLabel  \"FC Test\"", matchScreen);
            Assert.Contains("GegnerName  \"FC Nachbarort\"", matchScreen);
            Assert.Contains("_INTERFACE_CONTENT_SPIELBERICHT_EREIGNIS_ANSTOSS_", Screen());
            // One history entry, one report and one played game together show that the start was
            // counted exactly once.
            Assert.Single(server.State.Club.WeltpokalUser.WeltpokalHistory.Entries);
            Assert.Single(server.State.Spielberichte);
            Assert.Equal(1, IoC.Get<IWeltpokalUserRepository>().GetUserWrapper().PlayedGames);
        }

        [Fact]
        public void TheMatchScreensTacticSlot_IsFreeByTheTaktikschule_AndATapShowsTheClubsTacticCard()
        {
            Start("click WeltpokalButton", "wait 2", "click SpielStartenButton", "wait 3", "click SlotPrefab(Clone)/TaktikSlotView.Tapped", "wait 1");

            Assert.Contains("Name  \"Konterspiel\"", Screen()); // a locked slot opens its popup instead
        }

        [Fact]
        public void League_FromTheHud_ShowsMyMatchesScheduleAndTable_AndStartsTheOpenHomeMatch()
        {
            // Cleared before the start so that no season reward is pending when the league opens.
            server.State.Club.CurrentLigaBelohnung = BelohnungsTyp.None;
            Start("click LigaButton", "wait 2");
            string liga = Screen();
            var log = new StringWriter();
            // Standard error is redirected into log for the match, so the MatchStarted event line
            // can be matched further down.
            Console.SetError(log);
            Play("click SpielButton", "wait 3", "click SpielStartenView.StartMatch", "wait 3");
            // Puts back an auto-flushing writer on the real standard error once the captured part
            // is over.
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });

            Liga current = server.State.Club.CurrentLiga;
            // Single throws unless matchday 0 holds exactly one match with the user's club at
            // home, so the test fails if there is none or more than one.
            LigaSpiel spiel = current.Spieltage[0].Spiele.Single(x => x.Heim == server.State.Club.UserId);
            string gegner = current.Teams.Single(x => x.TeamId == spiel.Auswaerts).TeamName;
            Assert.Contains("AuswaertsTeam  \"" + gegner + "\"", liga);
            Assert.Contains("SpieltagLabel  \"14\"", liga);
            Assert.Contains("TeamName  \"" + current.Teams[7].TeamName + "\"", liga);
            Assert.NotEqual(LigaSpielErgebnis.Ungespielt, spiel.LigaErgebnis);
            // The report stored under the match's Id must count the same away goals as the league
            // entry.
            Assert.Equal(spiel.ToreAuswaerts.Count, server.State.Spielberichte[spiel.Id].AuswaertsTore);
            Assert.Contains("AuswaertsLabel  \"" + gegner + "\"", Screen());
            // The report's Id is appended to the regex pattern, and ".*" skips the event fields
            // between the match type and that Id.
            Assert.Matches("event MatchStarted {Spieltyp: : Liga, .*Spielbericht ID: " + server.State.Spielberichte[spiel.Id].Id, log.ToString()); // this match's report
        }

        [Fact]
        public void AMatchTheServerNoLongerStarts_EndsThePleaseWait()
        {
            server.State.Club.CurrentLigaBelohnung = BelohnungsTyp.None;
            Start("click LigaButton", "wait 2", "click SpielButton", "wait 3");

            // the match day's time ran out meanwhile: the server answers a match that is not running
            server.State.Club.CurrentLiga.LigaStart = server.State.Club.CurrentLiga.LigaStart.AddDays(-100);
            // Moving the league start 100 days back makes the server treat the match as no longer
            // running. The check below then shows that the waiting hint is gone anyway.
            Play("click SpielStartenView.StartMatch", "wait 3");
            Assert.DoesNotContain("HintText", Screen());
        }

        [Fact]
        public void TheSeasonsLeagueReward_OpensAsALootbox_AndTheLeagueButtonShowsTheLeague()
        {
            // Kept so the claim's cash payout can be compared afterwards.
            int cash = server.State.Club.Cash;
            Start("click LigaButton", "wait 2", "click BelohnungButton", "wait 3");

            Assert.Contains("LootboxName  \"Torserie\"", Screen());
            Assert.Equal(BelohnungsTyp.None, server.State.Club.CurrentLigaBelohnung);
            Assert.True(server.State.Club.Cash > cash);
            // Opens every card of the lootbox, after which the HUD's matchday headline should be
            // back.
            Play(LootboxOeffnen);
            Assert.Contains("Headline  \"_INTERFACE_BUTTON_MAINUI_SPIELTAG_\"", Screen());
        }

        [Fact]
        public void AfterTheStagesMatches_TheGoalsRewardIsClaimed_AndTheSeasonEnds()
        {
            // Five stage matches are played straight through the route handler, which makes the
            // goals reward claimable before the client starts.
            Spiele("/Weltpokal/StartWeltpokalSpiel", 5);
            // The lootbox's card sequence is appended to the HUD script, so the reward is claimed
            // and fully opened in one Start.
            Start(new[] { "click WeltpokalButton", "wait 2", "click LootboxButton" }.Concat(LootboxOeffnen).ToArray());
            Assert.Empty(server.State.Club.WeltpokalUser.ClaimableWeltpokalBelohnungen);

            Play("click SpielStartenButton", "wait 3");
            Assert.Contains("InfoText  \"_WELTPOKAL_SAISON_BEENDET_KLASSENERHALT_\"", Screen());
            Play("click SeasionBeendetButton", "wait 3");
            Assert.Empty(server.State.Club.WeltpokalUser.WeltpokalHistory.Entries);
            Assert.DoesNotContain("WeltpokalBeendet", Screen());
        }

        [Fact]
        public void AnExtraMatchIsBoughtForItsPrice_AHistoryMatchIsReplayed_TooFewCoinsOpenTheShop()
        {
            Spiele("/Weltpokal/StartWeltpokalSpiel", 5);
            Start("click WeltpokalButton", "wait 2", "click ZusatzspielButton", "wait 2");
            // The server and the client's resource repository must show the same coin count after
            // the purchase.
            Assert.Equal(45, server.State.Club.Coins);
            Assert.Equal(45, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
            Assert.Equal(1, server.State.Club.WeltpokalUser.AnzahlGekaufteZusatzSpiele);

            Play("click WeltpokalVerlaufGameView.ReplayButtonPressed", "wait 3");
            Assert.Contains("SpielberichtIntro", Screen());

            // With only 3 coins and one more match played, the next extra match can't be paid. The
            // shop opens instead, and the purchase count stays at 1.
            server.State.Club.Coins = 3;
            Spiele("/Weltpokal/StartWeltpokalSpiel", 1);
            Start("click WeltpokalButton", "wait 2", "click ZusatzspielButton", "wait 2");
            Assert.Contains("[IngameShopView]", Screen());
            Assert.Equal(1, server.State.Club.WeltpokalUser.AnzahlGekaufteZusatzSpiele);
        }

        /// <summary>
        /// Looks up the handler for path and calls it anzahl times on the live state, with spieltag
        /// passed as its decimal string. It returns the last answer, or null when anzahl is 0.
        /// </summary>
        private object Spiele(string path, int anzahl, int spieltag = 0)
        {
            Func<ServerState, string, object> handler;
            Routes.CreateAll().TryGet(path, out handler);
            object antwort = null;
            for (int i = 0; i < anzahl; i++)
            {
                antwort = handler(server.State, spieltag.ToString());
            }

            return antwort;
        }

        private void Start(params string[] lines)
        {
            // Launches the client against this test's server and runs lines from the program's
            // start.
            TestGame.Start(server, lines);
        }

        private void Play(params string[] lines)
        {
            // Runs more lines in the game that Start already launched.
            TestGame.Play(lines);
        }

        private static string Screen()
        {
            return TestGame.Screen();
        }
    }
}

/*
 * Runs the club grounds' jobs end to end. Start launches a GameServer, removes the seeded Torwand,
 * applies an optional seed to the server state and boots the client through TestGame. Play then
 * feeds the player's command lines and returns the printed output. The tests check that output,
 * the server's state, client repositories taken from IoC, and the server paths written to the
 * captured error stream. Dispose resets the client, restores the standard error stream and stops
 * the server.
 */
namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Server;
    using Xunit;

    /// <summary>
    /// The club grounds' jobs (the club's name, building, claiming, moving, renovating and upgrading, the club level-up)
    /// from the program's start, played as the player plays them.
    /// </summary>
    public class GroundsJobTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets its own
        /// server and log.
        /// </summary>
        private readonly GameServer server = new GameServer();
        /// <summary>
        /// Start redirects Console.Error here. Count and the "Exception" assertions search this
        /// text.
        /// </summary>
        private readonly StringWriter log = new StringWriter();

        /// <summary>
        /// The program's start as the player starts it, the club's state first changed where a test needs a case.
        /// </summary>
        private void Start(Action<ServerState> seed = null)
        {
            server.Start();
            // the seed's Torwand goes: the grounds' jobs build one (a club has one)
            server.State.Club.GebaeudeInstances.Remove(7);
            server.State.Club.Vereinsgelaende.MapEntries.RemoveAll(x => x.InstanceId == 7);
            server.State.Club.LootboxStates.States.Remove(7);
            // The seed runs after the server has started and before the client boots, so the
            // client loads the changed state.
            if (seed != null)
            {
                seed(server.State);
            }

            // The redirect must come before Boot so that the paths and exceptions from booting are
            // captured too.
            Console.SetError(log);
            TestGame.Boot();
        }

        public void Dispose()
        {
            TestGame.Reset();
            // The real error stream is restored with AutoFlush, so later output is not held back
            // in a buffer.
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
            server.Stop();
        }

        /// <summary>
        /// Plays the player's command lines and gives what they printed.
        /// </summary>
        private string Play(params string[] lines)
        {
            return TestGame.Play(lines);
        }

        [Fact]
        public void Clubname_MistakesShowTheErrorThenTheNameIsSet()
        {
            Start();
            string screen = Play("click SetClubnameButton", "type ClubnameInput FC", "click SetClubnameButton", "screen",
                "type ClubnameInput FC Nachbarort", "click SetClubnameButton", "screen");
            Assert.Contains("UserFeedback  \"_INTERFACE_CONTENT_CLUBNAME_SETZEN_ZU_KURZ_\"", screen);
            Assert.Contains("UserFeedback  \"_INTERFACE_CONTENT_CLUBNAME_SETZEN_VERGEBEN_\"", screen);
            // Three clicks leave only one SetClubname path in the log, so only one of the three
            // attempts reached the server.
            Assert.Equal(1, log.ToString().Split(new[] { "/Team/SetClubname" }, StringSplitOptions.None).Length - 1);

            screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "screen");
            Assert.DoesNotContain("ClubnameView", screen);
            // Both the client's repository and the server's club hold the name.
            Assert.Equal("FC Test", IoC.Get<IClubnameRepository>().Get());
            Assert.Equal("FC Test", server.State.Club.TeamName);
            Assert.DoesNotContain("Exception", log.ToString());
        }

        private int Count(string path)
        {
            // Splitting on the path gives one more piece than the number of occurrences. For
            // example, two occurrences give three pieces and a count of 2, and an empty log gives
            // 0.
            return log.ToString().Split(new[] { path }, StringSplitOptions.None).Length - 1;
        }

        private MapEntry ServerEntry(long instanceId)
        {
            // Single throws if the server has no map entry for the id, or more than one.
            return server.State.Club.Vereinsgelaende.MapEntries.Single(x => x.InstanceId == instanceId);
        }

        [Fact]
        public void Build_UnlockAnEntry_PlaceAndConfirm_AConstructionSiteStandsAndTheCashFalls()
        {
            Start();
            Play("type ClubnameInput FC Test", "click SetClubnameButton", "click UiMainView.ShowBuildMenue",
                "click TabPrefab(Clone)[2]", "tap EntryPrefab(Clone)", "click LockView.OnUnlock");
            Assert.Contains("Deko_1", server.State.Club.AvailableBaumenuGebaeude);

            string screen = Play("click TabPrefab(Clone)[1]", "drag EntryPrefab(Clone)[2] 50 50", "click HoverBuildMenuView.OnBuild", "wait 3", "screen");
            Assert.Contains("Torwand(Clone)  [LootboxBuildingStateView]  [BaustellenBuildingStateView]", screen);
            Assert.Contains("CashText  \"1750\"", screen);
            // The server assigns the new site's instance id, so the site is found by its UniqueId.
            long site = server.State.Club.GebaeudeInstances.Single(x => x.Value.UniqueId == "Lootbox_1").Key;
            Assert.True(server.State.Club.GebaeudeInstances[site].IsBaustelle);
            // The drop point 50, 50 places the site's south-west corner on cell 4, 4.
            Assert.Equal("4, 4", ServerEntry(site).SouthWestCell.ToString());
            Assert.Equal(1750, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));

            // the unlocked tree has no build time: it stands at once with its state view, and the build mode ends
            screen = Play("click TabPrefab(Clone)[2]", "drag EntryPrefab(Clone) 80 20", "click HoverBuildMenuView.OnBuild", "wait 3", "screen");
            Assert.Contains("Baum(Clone)  [BuildingStateView]", screen);
            Assert.DoesNotContain("BuildingPreviewPrefab(Clone)", screen);
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Fact]
        public void ClaimAFinishedConstructionSite_TheBuildingStandsAndTheClubEarnsItsFame()
        {
            Start(s =>
            {
                // The site's start in 2020 makes its build time long past. As the build test
                // shows, Lootbox_1 appears on screen as Torwand(Clone).
                s.Club.GebaeudeInstances[5] = new GebaeudeInstance { UniqueId = "Lootbox_1", GebaeudeStufe = 1, IsBaustelle = true, StartBauzeit = new DateTime(2020, 1, 1) };
                s.Club.Vereinsgelaende.MapEntries.Add(new MapEntry { InstanceId = 5, Size = new VereinsgelaendeVector(2, 2), SouthWestCell = new VereinsgelaendeVector(4, 4) });
            });
            Play("type ClubnameInput FC Test", "click SetClubnameButton", "tap Torwand(Clone)", "wait 1");
            Assert.Equal(1, Count("/Gebaeude/FreischaltenVereinsgelaendeGebaeude"));
            Assert.False(server.State.Club.GebaeudeInstances[5].IsBaustelle);
            Assert.False(IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(5).GetCurrentGebaeudeInstance().IsBaustelle);
            // Claiming also gives the club 10 fame.
            Assert.Equal(10, server.State.Club.FamePunkte);
        }

        [Fact]
        public void Move_ALongPressedBuildingStandsAtItsNewCell_CancelPutsItBack()
        {
            Start();
            // Trainingsplatz is long-pressed, dragged and confirmed. Transfermarkt is long-pressed
            // and then cancelled.
            Play("type ClubnameInput FC Test", "click SetClubnameButton", "press Trainingsplatz(Clone) 60 250", "wait 1",
                "click HoverBuildMenuView.OnBuild", "wait 2", "press Transfermarkt(Clone) 250 60", "wait 1", "click HoverBuildMenuView.OnCancel", "wait 2");
            var client = IoC.Get<IVereinsgelaendeRepository>().GetMapState().MapEntries;
            Assert.Equal("5, 24", ServerEntry(2).SouthWestCell.ToString());
            Assert.Equal("5, 24", client.Single(x => x.InstanceId == 2).SouthWestCell.ToString());
            Assert.Equal("18, 13", ServerEntry(3).SouthWestCell.ToString());
            Assert.Equal("18, 13", client.Single(x => x.InstanceId == 3).SouthWestCell.ToString());
            // Only one move path is logged, so the cancelled move sent nothing to the server.
            Assert.Equal(1, Count("/Gebaeude/VerschiebeGebaeude"));
        }

        [Fact]
        public void Renovate_ALevel0BuildingIsRenovatedForItsCash()
        {
            Start();
            string screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "tap Taktikschule(Clone)", "wait 1", "screen");
            Assert.Contains("FreischaltenButtonCostsLabel  \"1800\"", screen);

            Play("click FreischaltungView.OnFreischalten", "wait 3");
            // Server and client agree on the new level.
            Assert.Equal(1, server.State.Club.GebaeudeInstances[4].GebaeudeStufe);
            Assert.Equal(1, IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(4).CurrentGebaeudeLevel);
            // With the 1800 price shown above, these numbers fit a starting cash of 2000: 2000 -
            // 1800 + 60 = 260.
            Assert.Equal(200 + 60, server.State.Club.Cash); // the renovation's fame reaches club level 2, whose lootbox holds 60 cash
            Assert.Equal(120, IoC.Get<IClublevelRepository>().GetFame());
        }

        [Fact]
        public void Upgrade_TheScreenListsItsCosts_AMissingItemIsBought_TheNewStageShows()
        {
            Start(s =>
            {
                s.Club.FamePunkte = 100; // club level 2, its tutorial finished
                s.Club.TutorialProgress.Steps.Clear();
                // Instance 4 is the Taktikschule. At level 1 it can be upgraded instead of
                // renovated.
                s.Club.GebaeudeInstances[4].GebaeudeStufe = 1;
            });
            string screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "tap Taktikschule(Clone)", "wait 1", "click AufwertenView.OnAufwerten", "screen");
            Assert.Contains("Amount  \"1 / 1\"", screen);
            Assert.Contains("Amount  \"<color=#ff0000ff>0</color> / 1\"", screen);
            Assert.Contains("FlyUpText  \"_INTERFACE_BUTTON_GEBAEUDE_FLYOUT_\"", screen);
            // No upgrade is sent while an item is missing.
            Assert.Equal(0, Count("/Gebaeude/AufwertenGebaeude"));

            // The third cost slot buys the missing item through the shop. After that the upgrade
            // goes through.
            screen = Play("click AufwertenCostSlot.OnClick#3", "click AufwertenView.OnAufwerten", "wait 3", "screen");
            Assert.DoesNotContain("[AufwertenView]", screen);
            Assert.Equal(1, Count("/IngameShop/BuyZwischenItem"));
            Assert.Equal(new[] { 2, 45 }, new[] { server.State.Club.GebaeudeInstances[4].GebaeudeStufe, server.State.Club.Coins });
            Assert.Equal(2, IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(4).CurrentGebaeudeLevel);
            Assert.Contains("Exit this:  GebaeudeStufenWorkflow", log.ToString());
        }

        [Fact]
        public void Renovate_WithTooLittleCash_TheConversionPopupBuysItAndTheRenovationGoesOn()
        {
            // 1750 cash against the 1800 price leaves 50 missing. The screen offers that amount
            // for 1 gold.
            Start(s => s.Club.Cash = 1750);
            string screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "tap Taktikschule(Clone)", "wait 1",
                "click FreischaltungView.OnFreischalten", "wait 1", "screen");
            Assert.Contains("NeededCashText  \"50\"", screen);
            Assert.Contains("PriceGoldText  \"1\"", screen);

            Play("click SubmitButton", "wait 3");
            // 1750 + 50 - 1800 = 0 cash, and 60 more comes from level 2's lootbox. The coins go
            // down by the 1 gold that the popup showed.
            Assert.Equal(new[] { 0 + 60, 49 }, new[] { server.State.Club.Cash, server.State.Club.Coins }); // and club level 2's lootbox
            Assert.Equal(1, server.State.Club.GebaeudeInstances[4].GebaeudeStufe);
        }

        [Fact]
        public void ClublevelUp_ShowsTheNextBuildings_AndTheRewardOpensAsALootbox()
        {
            Start();
            string screen = Play("type ClubnameInput FC Test", "click SetClubnameButton", "tap Taktikschule(Clone)", "wait 1",
                "click FreischaltungView.OnFreischalten", "wait 3", "click ClublevelUpController.OnFsmFinished", "wait 1", "screen");
            Assert.Contains("NextClublevel  \"2\"", screen);
            // Removing carriage returns makes the match on "\n" work whatever line endings the
            // output uses.
            Assert.Contains("NextGebaudePrefab(Clone)  [NextGebaeudeView]\n        Icon  image=assets_trainingsplatz", screen.Replace("\r", ""));
            Assert.Equal(2, IoC.Get<IClublevelRepository>().Get());
            Assert.Equal(1, Count("/Lootbox/GetLastClublevelup"));

            // Claiming the level-up reward opens a lootbox claim screen.
            screen = Play("click GebaeudeFreigeschaltetButton", "wait 1", "click ClublevelUpController.GetBelohnung", "wait 2", "screen");
            Assert.Contains("\nClaimLootbox", screen.Replace("\r", ""));
            Assert.DoesNotContain("Exception: System.NullReference", log.ToString());
        }
    }
}

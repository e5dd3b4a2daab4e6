/*
 * Checks the training, item and lootbox buildings end to end. There is no constructor: each test
 * first seeds server.State (running trainings, player ages and birthdays, cash, draws), then the
 * private Start names the club, starts the server and boots the game through TestGame.Start, so
 * the client loads the seeded state. The tests play UI lines, read the printed screens and compare
 * server state with the IoC repositories. The constants key the seed club's training building and
 * lootbox building, and Spieler builds the ids of seed players from their numbers. Dispose resets
 * the game, switches the rewarded video off again and stops the server.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Server;
    using Xunit;

    /// <summary>
    /// The training jobs from the program's start, played as the player plays them: the training building (start, collect, finish
    /// now, speed up with a video), the item building and item details, the lootbox building and the won lootbox.
    /// </summary>
    public class TrainingJobTests : IDisposable
    {
        /// <summary>
        /// This is the key of the seed club's training building in TrainingGebaeude.
        /// </summary>
        private const long Trainingsplatz = 2;
        /// <summary>
        /// This is the key of the seed club's lootbox building in LootboxStates.States, and the
        /// building passed to LootboxHandlers.LootboxOf.
        /// </summary>
        private const long Torwand = 7;
        private static readonly Guid Roth = Spieler(1);
        private static readonly Guid Wolf = Spieler(5);
        /// <summary>
        /// The collect test expects this player's training points to stay at 120 after collecting.
        /// </summary>
        private static readonly Guid AmLimit = Spieler(7);

        private readonly GameServer server = new GameServer();

        public void Dispose()
        {
            TestGame.Reset();
            // The boost test switches video availability on, so it is switched off here before the
            // next test runs.
            IronSource.RewardedVideoAvailable = false;
            server.Stop();
        }

        [Fact]
        public void StartTraining_PutsTheItemAndTheDraggedPlayersIntoTheSlot()
        {
            Start();
            // The item is dragged onto the first slot, the player slot is opened, and two player
            // cards are dragged onto its two places.
            string screen = Play("tap Trainingsplatz(Clone)",
                "drag EntryPrefab(Clone) TrainingsgebaeudeSlotPrefab(Clone)/DropController/DropController#1", "click PlayerSlotPrefab(Clone)",
                "drag PlayerCardPrefab(Clone)#1 PlayerSlotPrefab(Clone)/DropController/DropController#1",
                "drag PlayerCardPrefab(Clone)#1 PlayerSlotPrefab(Clone)/DropController/DropController#2", "click StartButton", "screen");

            Trainingsablauf training = server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].RunningTrainings[0];
            Assert.Equal(3, training.Trainingsitem);
            // The players are stored in the order they were dragged.
            Assert.Equal(new[] { Roth, Wolf }, training.Fussballspieler);
            // One item 3 is left on the server and on the client after one was used for the
            // training.
            Assert.Equal(1, server.State.ItemCount("TrainingsItem_3"));
            Assert.Equal(1, IoC.Get<ITrainingsRepository>().GetItem(3).Amount);
            Assert.Contains("RemainingTimeLabel  \"", screen);
            Assert.Contains("Icon  image=assets_training_technik", screen);
        }

        [Fact]
        public void TrainingValidity_PlayersAtTheirLimitOrCareerEndAreAskedAboutAndABusyPlayerIsRefused()
        {
            // This player is busy in slot 0 for another minute, so he has to be refused when
            // dragged again.
            Running(0, 1, TimeSpan.FromMinutes(1), Roth);
            Fussballspieler letztesJahr = server.State.Spieler(Spieler(11));
            // His career ends at his next birthday, 30 seconds after the server's now, which falls
            // within the training.
            letztesJahr.KarriereendeMit = letztesJahr.Alter + 1;
            letztesJahr.NextGeburtstag = server.State.Now.AddSeconds(30);
            Start();
            string screen = Play("tap Trainingsplatz(Clone)",
                "drag EntryPrefab(Clone) TrainingsgebaeudeSlotPrefab(Clone)/DropController/DropController#2", "click PlayerSlotPrefab(Clone)",
                "drag PlayerCardPrefab(Clone)#6 PlayerSlotPrefab(Clone)/DropController/DropController#1", "screen", "click LeftButton",
                "drag PlayerCardPrefab(Clone)#12 PlayerSlotPrefab(Clone)/DropController/DropController#1", "screen", "click RightButton",
                "drag PlayerCardPrefab(Clone)#1 PlayerSlotPrefab(Clone)/DropController/DropController#2", "screen");

            // the player at his training point limit and the one whose career ends during the training: the workflow's
            // prompts; "no" takes the first out of the slot, "yes" keeps the second; the busy player stays out
            Assert.Contains("Title  \"_INTERFACE_TRAINING_SPIELER_MAX_EXP_TITLE_\"", screen);
            Assert.Contains("Title  \"_SPIELERALTERUNG_KARRIERE_ENDE_FINAL_HEAD_\"", screen);
            // Only the last printed screen, starting at the last TrainingStarten, is checked.
            string after = screen.Substring(screen.LastIndexOf("TrainingStarten", StringComparison.Ordinal));
            // Exactly one card is left in the slot: the player kept after the "yes".
            Assert.Single(after.Split('\n'), x => x.Contains("FussballspielerCardView  [FussballspielerCardView]"));
            Assert.Contains("StartButton  [button, not interactable]", after);
            // No training was started in slot 1.
            Assert.False(server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].RunningTrainings.ContainsKey(1));
        }

        [Fact]
        public void CollectAndFinishNow_GiveTheTrainingsEffectUpToTheLimitTheGiftAndTakeTheCoins()
        {
            // Slot 0 is finished (no time left) with two players, and slot 1 still has a minute
            // left.
            Running(0, 3, TimeSpan.Zero, Roth, AmLimit);
            Running(1, 1, TimeSpan.FromMinutes(1), Wolf);
            // The coins before, for the check that finishing slot 1 now costs 2 coins.
            int coins = server.State.Club.Coins;
            server.State.Draws = 0;
            Start();
            Play("tap Trainingsplatz(Clone)", "click TrainingsgebaeudeSlotPrefab(Clone)#1/TrainingsgebaeudeSlotView.ClaimTraining",
                "tap PlayerSlotPrefab(Clone)#1", "tap PlayerSlotPrefab(Clone)#2", "tap", "click TrainingAbholenView.Close",
                "click TrainingsgebaeudeSlotPrefab(Clone)#2/TrainingsgebaeudeSlotView.FinishTraining", "tap PlayerSlotPrefab(Clone)#1",
                "click TrainingAbholenView.Close");

            var fussballspieler = IoC.Get<IFussballspielerRepository>();
            // The first player ends with 30 training points, and the player at the limit stays at
            // 120.
            Assert.Equal(new[] { 30, 120 }, new[] { Roth, AmLimit }.Select(x => server.State.Spieler(x).Trainingspunkte));
            Assert.Equal(new[] { 30, 120 }, new[] { Roth, AmLimit }.Select(x => fussballspieler.GetAll().First(y => y.Id == x).Trainingspunkte));
            Assert.Equal(4, server.State.ItemCount("TrainingsItem_1"));
            Assert.Equal(4, IoC.Get<ITrainingsRepository>().GetItem(1).Amount);
            Assert.Equal(120, server.State.Spieler(Wolf).MaximaleFrische);
            // Finishing now takes 2 coins, on the server and on the client.
            Assert.Equal(coins - 2, server.State.Get(ResourceType.PrilazaCoins));
            Assert.Equal(coins - 2, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
            // Both slots are emptied, so every running training is null.
            Assert.All(server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].RunningTrainings.Values, Assert.Null);
        }

        [Fact]
        public void Boost_WithoutAVideoFliesUpNoAdAndWithOneSpeedsTheBuildingUp()
        {
            Start();
            // No rewarded video is available yet, so the click only shows the no-ad fly-up text
            // and stores no boost.
            string none = Play("tap Trainingsplatz(Clone)", "click TrainingsgebaeudeSpeedupView.VideoClick", "screen");
            Assert.Contains("FlyUpText  \"_INTERFACE_WERBEBOOST_KEIN_AD_VERFUEGBAR_\"", none);
            Assert.Null(server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].LastTrainingsablaufBoost);

            IronSource.RewardedVideoAvailable = true;
            string boosted = Play("click TrainingsgebaeudeSpeedupView.VideoClick", "screen");
            Assert.NotNull(server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].LastTrainingsablaufBoost);
            // The boost is stored on the server and in the client's training repository.
            Assert.NotNull(IoC.Get<ITrainingsRepository>().GetBoost(Trainingsplatz));
            Assert.Contains("TextRestTime  \"29m", boosted);
        }

        [Fact]
        public void ItemBuilding_ClaimsTheUnlockedItemAndShowsTheGift()
        {
            Start();
            string screen = Play("tap Itemlabor(Clone)", "click ItemCardPrefab(Clone)/ButtonComponent/ButtonComponent",
                "click LockView.OnUnlock", "screen");

            // The gift's item name is looked for only after the ItemGift marker.
            Assert.Contains("ItemName  \"Erholung\"", screen.Substring(screen.IndexOf("ItemGift", StringComparison.Ordinal)));
            // The claimed item is removed from the first building's list of unlocked items.
            Assert.Empty(server.State.Club.ItemFreischaltung.GebaeudeToItems[1]);
            Assert.Equal(2, server.State.ItemCount("TrainingsItem_2"));
            Assert.Equal(2, IoC.Get<ITrainingsRepository>().GetItem(2).Amount);
        }

        [Fact]
        public void ItemDetails_OpenFromATrainingCardAnItemBuildingCardAndTheUpgradeScreen()
        {
            Start();
            string fromCard = Play("tap Trainingsplatz(Clone)", "tap EntryPrefab(Clone)/DetailsButtonEvents/DetailsButtonEvents", "screen");
            Assert.Contains("ItemName  \"Techniktraining\"", fromCard.Substring(fromCard.IndexOf("ItemDetails", StringComparison.Ordinal)));
            Assert.Contains("UseButton  [button]", fromCard);

            // an item building's card: its details, and the next item's, name the same building
            string fromItemCard = Play("click ItemDetailsView.Close", "click TrainingsgebaeudeView.Close", "tap Itemlabor(Clone)",
                "tap ItemCardPrefab(Clone)/DetailsButtonEvents/DetailsButtonEvents#2", "screen", "click NextButton", "screen");
            // Splitting on each printed details view makes details[1] the first item's details and
            // details[2] the next item's details.
            string[] details = fromItemCard.Split(new[] { "\nItemDetails" }, StringSplitOptions.None);
            // The first details' building-name line has to appear unchanged in the next item's
            // details.
            string building = System.Text.RegularExpressions.Regex.Match(details[1], "BuildingName  \"[^\"]+\"").Value;
            Assert.NotEmpty(building);
            Assert.Contains(building, details[2]);

            string fromUpgrade = Play("click ItemDetailsView.Close", "click AufwertenButton", "click ItemPreviewPrefab(Clone)", "screen");
            string upgradeDetails = fromUpgrade.Substring(fromUpgrade.IndexOf("ItemDetails", StringComparison.Ordinal));
            Assert.Contains("ItemName  \"Techniktraining\"", upgradeDetails);
            // Details opened from the upgrade screen have no use button.
            Assert.DoesNotContain("UseButton", upgradeDetails);
        }

        [Fact]
        public void LootboxBuilding_ClaimsWhileItHasChargesAndOpensTheWonLootbox()
        {
            int cash = server.State.Club.Cash;
            Start();
            string screen = Play("tap Torwand(Clone)", "click LootboxGebaeudeView.GratisClaim", "screen");

            Lootbox lootbox = LootboxHandlers.LootboxOf(server.State, Torwand);
            // One claim leaves one charge, counted the same way on the server and by the client's
            // wrapper.
            Assert.Equal(1, server.State.Club.LootboxStates.States[Torwand].GetAufladungen(lootbox, server.State.Now));
            Assert.Equal(1, IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(Torwand).GetAufladungen());
            Assert.Contains("LootboxName  \"Torserie\"", screen.Substring(screen.IndexOf("ClaimLootbox", StringComparison.Ordinal)));
            Assert.True(server.State.Get(ResourceType.Euro) > cash);

            // the last charge, then none: the building claims no more
            Play("click ClaimLootboxView.Close", "click LootboxGebaeudeView.GratisClaim",
                "click ClaimLootboxView.Close", "click LootboxGebaeudeView.GratisClaim");
            // After the last charge is used, the count is 0 and the third click claims nothing
            // more.
            Assert.Equal(0, server.State.Club.LootboxStates.States[Torwand].GetAufladungen(lootbox, server.State.Now));
            // The client's euros match the server's after the claims.
            Assert.Equal(server.State.Get(ResourceType.Euro), IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
            Assert.DoesNotContain("ClaimLootbox", Play("screen"));
        }

        [Fact]
        public void WonLootbox_RevealsItsCashAndThenItsCardOneByOne()
        {
            server.State.Draws = 1;
            Start();
            string screen = Play("tap Torwand(Clone)", "click LootboxGebaeudeView.GratisClaim",
                "click ClaimLootboxView.ShowNextCard", "click ClaimLootboxView.SetupCard", "click ClaimLootboxView.NextCardReadyEvent", "screen",
                "tap", "click ClaimLootboxView.ShowNextCard", "click ClaimLootboxView.SetupCard", "click ClaimLootboxView.NextCardReadyEvent", "screen",
                "tap", "screen");

            // Each printed screen contains the main view once, so screens[1] to screens[3] are the
            // three "screen" outputs in order.
            string[] screens = screen.Split(new[] { "Main  [UiMainView]" }, StringSplitOptions.None);
            Assert.Contains("ResourceAmount  \"87\"", screens[1]);
            // The first reveal shows only the cash, without a card.
            Assert.DoesNotContain("TrainingCard", screens[1]);
            Assert.Contains("TrainingCard  [TrainingsCardView]", screens[2]);
            Assert.Contains("Name  \"Ausdauerlauf\"", screens[2]);
            // After the last tap, the claim view has closed.
            Assert.DoesNotContain("ClaimLootbox", screens[3]);
            Assert.Equal(4, server.State.ItemCount("TrainingsItem_1"));
            Assert.Equal(4, IoC.Get<ITrainingsRepository>().GetItem(1).Amount);
        }

        private static Guid Spieler(int number)
        {
            // The number is formatted with two digits, so only 0 to 99 fit the fixed id length.
            return new Guid("000000c1-0000-4000-8000-0000000000" + number.ToString("00"));
        }

        // a training in the seed club's training building
        private void Running(int slot, long item, TimeSpan rest, params Guid[] spieler)
        {
            // The slot's entry is replaced. Dauer is always one minute, and RestdauerForClient is
            // set on its own, so TimeSpan.Zero makes the training finished.
            server.State.Club.Trainingsstate.TrainingGebaeude[Trainingsplatz].RunningTrainings[slot] = new Trainingsablauf
            {
                Trainingsitem = item,
                Fussballspieler = spieler.ToList(),
                StartZeitpunktInServerTimeZone = server.State.Now,
                Dauer = TimeSpan.FromMinutes(1),
                RestdauerForClient = rest
            };
        }

        // As the player program starts: the server stand-in, then the Bootstrap object; the club is named already.
        private void Start()
        {
            // With the name set, TestGame.Start skips the club-name prompt.
            server.State.Club.TeamName = "FC Test";
            // The server is started here, after the test has seeded its state.
            server.Start();
            TestGame.Start(server);
        }

        // The player's lines, each followed by the frames until the game is idle; what "screen" printed.
        private static string Play(params string[] lines)
        {
            return TestGame.Play(lines);
        }
    }
}

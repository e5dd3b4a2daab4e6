/*
 * Drives the whole game client against an in-process game server. Each test sets up the server's
 * state, starts the game, plays scripted player commands (clicks, taps, drags, waits) and reads
 * the rendered screen text. It then checks the server's logged calls, the server state, the client
 * repositories and the captured error output. State changed before Start is what the game sees at
 * boot. Dispose resets the game and signs out of Facebook and Google Play Games, so no sign-in
 * reaches the next test.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Platform;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Facebook.Unity;
    using GooglePlayGames;
    using Prilaza.Server;
    using Xunit;

    /// <summary>
    /// The account, shop and service jobs (Facebook, the shop, the special offer, the settings, the tutorial, achievements),
    /// each from the program's start as the player plays it.
    /// </summary>
    public class ServiceJobTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own server and its own call log, because xUnit builds a new instance
        /// per test.
        /// </summary>
        private readonly GameServer server = new GameServer();
        private readonly List<string> calls = new List<string>();
        /// <summary>
        /// Receives the console error output, where the tests look for store failures, scheduled
        /// notifications and opened URLs.
        /// </summary>
        private readonly StringWriter log = new StringWriter();

        /// <summary>
        /// Resets the game, routes every server log line into calls, and gives the club a team name
        /// before any test starts the game.
        /// </summary>
        public ServiceJobTests()
        {
            TestGame.Reset();
            // The lock here and the one in Called guard calls wherever the server logs from.
            server.Log = line => { lock (calls) { calls.Add(line); } };
            server.State.Club.TeamName = "FC Test";
        }

        public void Dispose()
        {
            TestGame.Reset();
            FB.LogOut();
            PlayGamesPlatform.Instance.SignOut();
            // Puts back a flushing standard error stream in place of the captured one.
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
            server.Stop();
        }

        /// <summary>
        /// Redirects the error stream before the game starts, so messages written during start-up
        /// are captured too.
        /// </summary>
        private void Start()
        {
            server.Start();
            Console.SetError(log);
            TestGame.Start(server);
        }

        /// <summary>
        /// Plays the player's commands, then gives the screen.
        /// </summary>
        private string Play(params string[] lines)
        {
            return TestGame.Play(lines) + TestGame.Screen();
        }

        private bool Called(string path)
        {
            lock (calls)
            {
                // Matching on the path plus a space keeps "/IngameShop/BuyContainer" from matching
                // "/IngameShop/BuyContainerLootbox".
                return calls.Exists(call => call.StartsWith(path + " ", StringComparison.Ordinal));
            }
        }

        [Fact]
        public void ConnectFacebookFromTheSettings_NotSignedInFails_SignedInConnectsAndReboots()
        {
            Start();
            // Not signed in, the Facebook button shows the login-fail dialog and no connect call
            // reaches the server.
            string screen = Play("click UiMainView.ShowSettings", "click FacebookButton");
            Assert.Contains("Title  \"_INTERFACE_TITLE_FACEBOOK_LOGIN_FAIL_\"", screen);
            Assert.False(Called("/Profile/ConnectFacebook"));

            FB.TestOnlySignIn(new AccessToken("token-1", "fb-user-1", DateTime.Now.AddDays(1), null, null));
            Play("click CenterButton", "click FacebookButton", "wait 4");
            Assert.Equal("token-1", server.State.FacebookToken);
            // The last login request carries the new token, which shows the client logged in again
            // with it after connecting.
            Assert.True(calls.FindLast(call => call.StartsWith("/Login/Login ")).Contains("\"AccessToken\":\"token-1\""));
        }

        [Fact]
        public void AFacebookAccountOfAnotherClub_AsksWhichClubToKeep()
        {
            // Marks token-2 as belonging to another club, so connecting with it asks which club to
            // keep and stores no token.
            server.State.AccountsOfOtherClubs.Add("token-2");
            FB.TestOnlySignIn(new AccessToken("token-2", "fb-user-2", DateTime.Now.AddDays(1), null, null));
            Start();
            string screen = Play("click UiMainView.ShowSettings", "click FacebookButton");
            Assert.Contains("Title  \"_INTERFACE_TITLE_FACEBOOK_ALREADY_EXIST_LOGIN_\"", screen);
            Assert.Null(server.State.FacebookToken);
        }

        [Fact]
        public void TheShopSellsPackagesForCoins_TheirContentArrives_ABoxOpensItsLootbox()
        {
            Start();
            // The cash pack is bought for coins and opens no lootbox view.
            Assert.DoesNotContain("ClaimLootbox", Play("click UiMainView.ShowShop", "click Cash-Paket", "click IngameShopView.Buy"));

            // a box with a lootbox opens it over the shop; closed, the shop shows the content credited once
            string screen = Play("click Torserie-Box", "click IngameShopView.Buy");
            Assert.Contains("LootboxName  \"Torserie\"", screen.Substring(screen.IndexOf("ClaimLootbox", StringComparison.Ordinal)));
            screen = Play("click ClaimLootboxView.Close");
            Assert.DoesNotContain("[ClaimLootboxView]", screen);
            // Coins start at 50, less 10 for the cash pack and 15 for the box. Cash starts at 2000
            // and must now exceed the start plus 1000.
            Assert.Equal(50 - 10 - 15, server.State.Club.Coins);
            Assert.True(server.State.Club.Cash > 2000 + 1000);
            Assert.Equal(server.State.Club.Cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
            Assert.Contains("CashText  \"" + server.State.Club.Cash + "\"", screen.Substring(screen.IndexOf("IngameShop", StringComparison.Ordinal)));
            // The pack goes through the plain container purchase and the box through the lootbox
            // one.
            Assert.True(Called("/IngameShop/BuyContainer") && Called("/IngameShop/BuyContainerLootbox"));
        }

        [Fact]
        public void ALockedCategoryIsBoughtFirst_TooFewCoinsBuyNothing()
        {
            // With 25 coins, the locked category is bought first for 20, leaving 5. That is below
            // the cash pack's 10, so coins end at 5 and cash stays 2000.
            server.State.Club.Coins = 25;
            Start();
            string screen = Play("click UiMainView.ShowShop", "click Baumaterial-Kiste", "click IngameShopView.Buy");
            Assert.Contains("Title  \"Baumaterial\"", screen);
            Play("click RightButton", "click Cash-Paket", "click IngameShopView.Buy");
            Assert.Contains(2, server.State.Club.IngameShop.AvailableKategorien);
            Assert.Equal(5, server.State.Club.Coins);
            Assert.Equal(2000, server.State.Club.Cash);
            Assert.False(Called("/IngameShop/BuyContainer"));
        }

        [Fact]
        public void ARealMoneyPackGoesToTheStore_UnpaidItGivesNothing()
        {
            Start();
            // The real-money pack goes to the store, whose purchase fails here. Coins stay at 50
            // on the server and in the repository, and no store purchase call is made.
            Play("click UiMainView.ShowShop", "click Coins-Paket", "click IngameShopView.Buy");
            Assert.Equal(50, server.State.Club.Coins);
            Assert.Equal(50, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
            Assert.False(Called("/IngameShop/BuyContainerStore"));
            Assert.Contains("OnPurchaseFailed", log.ToString());
        }

        [Fact]
        public void ClubLevel2OpensTheSpecialOffer_UnpaidNothingIsGiven_ExpiredItGoesAway()
        {
            // The first offer lasts 2 seconds, so the test can wait for it to end.
            server.State.DataPackage.SpecialOfferKonfiguration.SpecialOffers[0].Duration = new EntityTimeSpan { Second = 2 };
            Start();
            // Fame is raised to 100 both on the server and in the client, which the test expects
            // to reach club level 2 and start the level-up flow.
            server.State.Club.FamePunkte = 100;
            IoC.Get<IClublevelRepository>().AddFame(100);
            string screen = Play("click ClublevelUpController.OnFsmFinished", "click GebaeudeFreigeschaltetButton", "click ClublevelUpController.GetBelohnung", "click ClaimLootboxView.Close", "wait 1", "screen");
            Assert.True(Called("/SpecialOffer/GetSpecialOffersState"));
            Assert.Contains("HeaderLabel  \"Starterpaket\"", screen);

            int coins = server.State.Club.Coins, cash = IoC.Get<IResourcesRepository>().Get(ResourceType.Euro);
            // The purchase stays unpaid, so neither coins nor cash change.
            Play("click SpecialOfferView.OnBuyClicked");
            Assert.Equal(coins, server.State.Club.Coins);
            Assert.Equal(cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));

            Thread.Sleep(2500); // the offer's end is wall-clock time
            Play("wait 2");
            Assert.Single(calls, call => call.StartsWith("/SpecialOffer/OnSpecialOfferExpired ", StringComparison.Ordinal)); // once: not restarted
            Assert.Null(IoC.Get<ISpecialOfferRepository>().GetCurrentOffer());
        }

        [Fact]
        public void ANewClubAtLevel2_TheCoachAndTheForcedStepLeadToTheNotificationRequest_AllowedItSchedulesTheReminder()
        {
            // The club starts at 100 fame with the build chapter unfinished, so its coach appears
            // right after start.
            server.State.Club.FamePunkte = 100;
            server.State.Club.LootboxStates.States[7] = new LootboxState { CooldownStarted = server.State.Now }; // the seed's Torwand recharges
            Start();
            string screen = Play("wait 1");
            Assert.Contains("HeaderText  \"_TUTORIAL_BAUEN_HEADER_\"", screen);
            // During the forced step the build button cannot be used; a tap closes the info and
            // moves on to section 2.
            Assert.Contains("BuildButton  [button, not interactable]", screen);

            screen = Play("tap");
            Assert.DoesNotContain("TutorialInfo", screen);
            Assert.Equal(2, IoC.Get<ITutorialRepository>().GetCurrentTutorialAbschnitt().Id);

            screen = Play("click UiMainView.ShowBuildMenue", "click TabPrefab(Clone)[1]", "drag EntryPrefab(Clone)[1] 50 50", "click HoverBuildMenuView.OnBuild", "wait 2");
            Assert.Contains("NotificationRequestPopup", screen);
            // The chapter is only reported finished once the notification request has been
            // answered.
            Assert.False(Called("/Tutorial/SetTutorialKaitelToFinish"));

            Play("click NotificationRequestPopupView.ButtonOkPressed");
            Assert.True(Called("/Tutorial/SetTutorialKaitelToFinish"));
            Assert.Empty(server.State.Club.TutorialProgress.Steps);
            Assert.True(IoC.Get<IPritatorPlayerPrefs>().IsNotificationSendingEnabled());
            Assert.Contains("NotificationMainActivity.SendNotification(1, 71", log.ToString()); // in two charges' time, less the seconds played
        }

        [Fact]
        public void BelowItsClubLevelTheChapterWaits_AClubThatFinishedItNeverSeesIt()
        {
            Start();
            Assert.True(IoC.Get<ITutorialRepository>().HasUnfinishedTutorials());
            // At level 1 the chapter still has steps, but there is no current section, so no coach
            // appears.
            Assert.Null(IoC.Get<ITutorialRepository>().GetCurrentTutorialAbschnitt());
            Assert.DoesNotContain("TutorialInfo", Play("wait 1"));

            server.State.Club.FamePunkte = 100;
            server.State.Club.TutorialProgress.Steps.Clear();
            // Boots the client again against the same server, now at level 2 with no steps left.
            TestGame.Boot();
            Assert.False(IoC.Get<ITutorialRepository>().HasUnfinishedTutorials());
            Assert.DoesNotContain("TutorialInfo", Play("wait 1"));
        }

        [Fact]
        public void ClubLevel2UnlocksItsAchievement_TheSettingsShowIt_NotSignedInTheyCannot()
        {
            Start();
            Play("click UiMainView.ShowSettings", "click SettingsView.ShowAchievements");
            // Not signed in to Google Play Games, the achievements screen does not open.
            Assert.DoesNotContain("Google Play Games: the achievements screen", log.ToString());

            PlayGamesPlatform.TestOnlySignIn("player-1", "token-1");
            server.State.Club.FamePunkte = 100;
            IoC.Get<IClublevelRepository>().AddFame(100);
            Play("click SettingsView.ShowAchievements");
            // Reaching level 2 unlocks the achievement, and the signed-in settings can then open
            // the screen.
            Assert.True(PlayGamesPlatform.Instance.GetAchievement("ACHIEVEMENT_ID_1").IsUnlocked);
            Assert.Contains("Google Play Games: the achievements screen, unlocked: ACHIEVEMENT_ID_1", log.ToString());
        }

        [Fact]
        public void TheSettingsToggleMusicSoundAndNotifications_KeepThem_AndOpenTheSupportAddress()
        {
            Start();
            string screen = Play("click UiMainView.ShowSettings", "click SettingsView.ToggleMusic", "click SettingsView.ToggleSound",
                "click SettingsView.ToggleNotifications", "click SettingsView.ShowSupport", "click SettingsView.ShowAgb");
            var prefs = IoC.Get<IPritatorPlayerPrefs>();
            // One toggle each leaves music and sound muted and notifications enabled, so music and
            // sound start on and notifications start off.
            Assert.True(prefs.IsMusicMuted() && prefs.IsSoundMuted() && prefs.IsNotificationSendingEnabled());
            Assert.Contains("MusicToggle  [toggle off]", screen);
            Assert.Contains("NotificationToggle  [toggle on]", screen);
            // Both links open through OpenURL, which writes its address to the error log.
            Assert.Contains("OpenURL: " + IoC.Get<ISettingsRepository>().GetSupportUrl(), log.ToString());
            Assert.Contains("OpenURL: " + IoC.Get<ISettingsRepository>().GetAgbUrl(), log.ToString());

            // A second toggle turns notifications off and removes the scheduled reminder.
            Play("click SettingsView.ToggleNotifications");
            Assert.False(prefs.IsNotificationSendingEnabled());
            Assert.Contains("RemoveScheduledNotification", log.ToString());
        }
    }
}

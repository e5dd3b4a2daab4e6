/*
 * Each test plays a start-up job against its own GameServer, started in the constructor before
 * TestGame.Boot runs the game's loading. The test drives the game with text lines through Play,
 * which forwards this server so that lines beginning with "server" (update, slow, stop, start) act
 * on it. Assertions read the printed screen and compare the server's state with the client's IoC
 * repositories. Dispose resets the game, sets EngineLoop.WaitForRequests back to true and stops
 * the server, so the next test starts clean.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Threading;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The start's own jobs from the program's start, as the player plays them: a newer data package at the server,
    /// the 'please wait' screen while a blocking command waits, a failed request and the reboot to the grounds.
    /// </summary>
    public class StartJobTests : IDisposable
    {
        private readonly GameServer server = new GameServer();

        public StartJobTests()
        {
            server.Start();
            TestGame.Boot();
        }

        public void Dispose()
        {
            TestGame.Reset();
            EngineLoop.WaitForRequests = true;
            server.Stop();
        }

        private string Play(params string[] lines)
        {
            // Unlike TestGame.Play(lines), this overload passes the server, so the "server ..."
            // lines in these tests reach it.
            return TestGame.Play(server, lines);
        }

        [Fact]
        public void ANewerDataPackage_AsksToUpdate_AndTheRebootCachesIt()
        {
            Play("server update");
            Assert.Contains("_INTERFACE_UI_UPDATE_POPUP_HEADER_", Play("wait 61", "screen"));

            var screen = Play("click CenterButton", "wait 5", "screen");
            // After the reboot, the client's cached data package has the version the server now
            // holds.
            Assert.Equal(server.State.DataPackage.DataPackageVersion, IoC.Get<IDataPackageRepository>().GetCache().DataPackageVersion);
            Assert.Contains("CashText", screen);
            Assert.DoesNotContain("_INTERFACE_UI_UPDATE_POPUP_HEADER_", screen);
        }

        [Fact]
        public void ABlockingCommandWaitingForTheServer_ShowsPleaseWaitWithAHint_UntilTheAnswerComes()
        {
            var gegenspieler = IoC.Get<IGegenspielerRepository>();
            // Emptying the cache makes GetGegenspieler go to the server, so a request is in flight
            // while the server is slowed.
            gegenspieler.SetCache(null);
            GegenspielerWrapper received = null;
            Play("server slow 1");
            gegenspieler.GetGegenspieler(wrapper => received = wrapper);
            // Running 0.6 seconds of frames while the answer is delayed is what shows the wait
            // screen and its hint.
            Frames.RunFor(0.6f);
            Assert.Contains("HintText  \"D", Play("screen")); // a hint of the data package's, such as "Der Rasen wird gemaeht..."

            // Frames are pumped until the answer arrives; the 20 ms sleep gives the server time to
            // answer between frames.
            while (EngineLoop.RequestsInFlight > 0)
            {
                Thread.Sleep(20);
                EngineLoop.Frame(Frames.Step);
            }
            Assert.DoesNotContain("HintText", Play("server slow 0", "wait 1", "screen"));
            Assert.NotNull(received);
        }

        [Fact]
        public void AFailedRequest_ShowsTheConnectionPopup_AndItsButtonRebootsToTheGrounds()
        {
            // With the server stopped, the club-name request fails and the connection popup
            // appears.
            Play("server stop", "type ClubnameInput FC Prilaza", "click SetClubnameButton");
            Assert.Contains("_INTERFACE_TITLE_VERBINDUNGSFEHLER_", Play("wait 2", "screen"));

            var screen = Play("server start", "click CenterButton", "wait 5", "screen");
            Assert.DoesNotContain("VERBINDUNGSFEHLER", screen);
            // The cash text matches the server's cash, so the reboot loaded the club again from
            // the server.
            Assert.Contains("CashText  \"" + server.State.Club.Cash + "\"", screen);
        }
    }
}

namespace Prilaza.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Server;
    using Xunit;

    /// <summary>
    /// The start as the player program makes it: the Bootstrap object registers the game's services and starts the bootstrap
    /// workflow, whose start commands fetch the server info and log in at the game server's stand-in over HTTP; the
    /// LoginContext it answers fills the repositories.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void Start_LogsInAndFillsTheRepositoriesFromTheLoginContext()
        {
            var server = new GameServer();
            server.Start();
            try
            {
                // Standard error goes into this writer so that the check at the end can see
                // anything a frame wrote there while the game booted.
                var log = new StringWriter();
                Console.SetError(log);
                TestGame.Boot();
                string screen = TestGame.Screen();

                var club = server.State.Club;
                Assert.Equal(club.Cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
                Assert.Equal(club.Coins, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
                // Both id lists are sorted, so the order in which the repository returns the
                // players does not matter.
                Assert.Equal(club.Team.Select(f => f.Id).OrderBy(id => id), IoC.Get<IFussballspielerRepository>().GetAll().Select(f => f.Id).OrderBy(id => id));
                Assert.True(IoC.Get<IClubnameRepository>().CanSet());

                // loading finished: the grounds' HUD shows the club's values, and no frame caught an exception
                Assert.DoesNotContain("LoadScreen", screen);
                Assert.Contains("CashText  \"" + club.Cash + "\"", screen);
                Assert.Contains("CoinsText  \"" + club.Coins + "\"", screen);
                Assert.Contains("ClublevelText  \"1\"", screen);
                Assert.DoesNotContain("Exception", log.ToString());
            }
            finally
            {
                // This runs in finally, so a failing assertion still resets the game and stops the
                // server before the next test starts its own.
                TestGame.Reset();
                // Standard error gets a fresh writer on the real stream again. AutoFlush makes
                // later output appear without an explicit flush.
                Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
                server.Stop();
            }
        }
    }
}

namespace Prilaza.Tests
{
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
    using Evmefen.Prilaza.Platform.IoCRegistrations;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The login as the game makes it (J01): the game's own IoC registration, the command pipeline, the proxies and
    /// RestWWW over HTTP to the game server's stand-in; the LoginContext it answers fills the repositories.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void Login_FillsTheRepositoriesFromTheLoginContext()
        {
            EngineLoop.Reset();
            IoC.Clear();
            var server = new GameServer();
            server.Start();
            try
            {
                Evmefen.Shared.Bootstrap.Initialize();
                new IoCRegistration().Register();
                new GameObject("Bootstrap").AddComponent<Bootstrap>();

                // the start's server info step caches the data package that the login's repositories read
                IoC.Get<IServerInfoRepository>().GetServerInfoResponse(info => IoC.Get<IDataPackageRepository>().SetCache(info.DataPackage));
                ConnectResult? result = null;
                IoC.Get<ILoginRepository>().Login(r => result = r, progress => { });
                for (int frame = 0; frame < 300 && result == null; frame++)
                {
                    EngineLoop.Frame(1f / 30f);
                }

                var club = server.State.Club;
                Assert.Equal(ConnectResult.Connected, result);
                Assert.Equal(club.Cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
                Assert.Equal(club.Coins, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
                Assert.Equal(club.Team.Select(f => f.Id).OrderBy(id => id), IoC.Get<IFussballspielerRepository>().GetAll().Select(f => f.Id).OrderBy(id => id));
                Assert.True(IoC.Get<IClubnameRepository>().CanSet());
            }
            finally
            {
                server.Stop();
            }
        }
    }
}

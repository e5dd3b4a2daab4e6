/*
 * Tests the domain repositories against a data package that the constructor caches before each
 * test. Covers club levels computed from fame, the server clock offset, squad strength with a
 * position malus, and a data package refresh. The refresh runs through the real command pipeline,
 * request filters and proxies down to TableWWW, which answers from a path table. The static
 * container is cleared and rebuilt per test, so no binding or cache carries over.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Collections.Generic;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Domain.Repositories;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Domain.Repositories.Team;
    using Evmefen.Prilaza.Network.Commands;
    using Evmefen.Prilaza.Platform;
    using Evmefen.Shared.Command;
    using Evmefen.Shared.Contract;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Evmefen.Shared.PublishSubscribe;
    using Evmefen.Shared.Rest;
    using Evmefen.Shared.Rest.FilterSystem;
    using Evmefen.Shared.Services;
    using Evmefen.Shared.UIEntities;
    using Newtonsoft.Json;
    using Xunit;
    using JsonSerializer = Evmefen.Framework.Platform.Backend.JsonSerializer;

    /// <summary>
    /// The repositories' own rules, and commands put through the real command pipeline and proxies to a server that
    /// answers from a table, so that each answer reaches the repository's cache as in the game.
    /// </summary>
    public class RepositoryTests
    {
        /// <summary>
        /// Replaces the HTTP transport: records each request path and answers at once with status
        /// 200 and the JSON of the object stored under that path in Answers. A path with no entry
        /// makes the dictionary lookup throw.
        /// </summary>
        private class TableWWW : IWWW
        {
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
            public readonly List<string> Paths = new List<string>();

            public void SendRequest<TResult, TBody>(Request<TBody> request, Action<Response<TResult>> callback)
            {
                Paths.Add(request.Path);
                // The callback runs inside SendRequest itself, so a command that uses this
                // transport has finished before the test's calling line returns.
                callback(new Response<TResult> { HttpCode = 200, BodyString = JsonConvert.SerializeObject(Answers[request.Path]), Request = request });
            }
        }

        private readonly TableWWW server = new TableWWW();
        /// <summary>
        /// Collects the events of the three subscriptions made in the constructor.
        /// </summary>
        private readonly List<object> published = new List<object>();

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own table server, its
        /// own publish-subscribe and a freshly filled container. The data package is cached last,
        /// once the services its repository resolves are registered.
        /// </summary>
        public RepositoryTests()
        {
            IoC.Clear();
            var pubSub = new PublishSubscribe();
            IoC.Add<IPublishSubscribe>(() => pubSub, IoCLifespan.Singleton);
            IoC.Add<ICommandPipeline>(() => new CommandPipeline(), IoCLifespan.Singleton);
            IoC.Add<IRequestFilterSystem>(() => new RequestFilterSystem(), IoCLifespan.Singleton);
            IoC.Add<IJSONSerializer>(() => new JsonSerializer(), IoCLifespan.Singleton);
            IoC.Add<IWWW>(() => server, IoCLifespan.Singleton);
            IoC.Add<ILootboxProxy>(() => new LootboxProxy(), IoCLifespan.Singleton);
            IoC.Add<ITeamProxy>(() => new TeamProxy(), IoCLifespan.Singleton);
            IoC.Add<IResourcesProxy>(() => new ResourcesProxy(), IoCLifespan.Singleton);
            IoC.Add<IDataProxy>(() => new DataProxy(), IoCLifespan.Singleton);
            // The player prefs and tracking fakes are built from a delegate that returns null for
            // every call.
            IoC.Add(() => DomainEntityTests.Fake<IPritatorPlayerPrefs>.Of((m, a) => null), IoCLifespan.Singleton);
            IoC.Add(() => DomainEntityTests.Fake<ITrackingRepository>.Of((m, a) => null), IoCLifespan.Singleton);
            IoC.Add<IDataPackageRepository>(() => new DataPackageRepository(), IoCLifespan.Singleton);
            IoC.Add<IClublevelRepository>(() => new ClublevelRepository(), IoCLifespan.Singleton);
            pubSub.Subscribe<ClublevelRepositoryEvents>("test", ev => published.Add(ev));
            pubSub.Subscribe<ClubnameRepositoryEvents>("test", ev => published.Add(ev));
            pubSub.Subscribe<ResourcesRepositoryEvents>("test", ev => published.Add(ev));
            // Seeds the cache directly, with no request, so club level lookups work before any
            // refresh.
            IoC.Get<IDataPackageRepository>().SetCache(Package());
        }

        // club levels 1, 2 (from 100 fame, with a reward) and 3 (from 250 fame); the name from club level 2 on, 3 to 10 letters
        private static DataPackage Package()
        {
            // Each call builds a new package, so a test can change its copy without touching the
            // cached one. The malus table is keyed first by a player's own position (MS), then by
            // the slot he plays (TW), and gives the strength lost there.
            var package = new DataPackage();
            package.FameKonfiguration.FameConfigurationEntries = new List<FameConfigurationEntry>
            {
                new FameConfigurationEntry { Fame = 0, Clublevel = 1 },
                new FameConfigurationEntry { Fame = 100, Clublevel = 2, LootboxRef = "LootboxRef_4" },
                new FameConfigurationEntry { Fame = 250, Clublevel = 3 }
            };
            package.ClubnameKonfiguration = new ClubnameKonfiguration { ClublevelRequired = 2 };
            package.MalusFussballspielerPositionen = new MalusFussballspielerPositionen();
            package.MalusFussballspielerPositionen.Malusse[Fussballspielerposition.MS] = new MalusFussballspielerPositionEntry();
            package.MalusFussballspielerPositionen.Malusse[Fussballspielerposition.MS].Malusse[Fussballspielerposition.TW] = -30;
            return package;
        }

        [Fact]
        public void Clublevel_ComesFromTheFame_WithTheFameOfTheLevelAndTheFameToTheNext()
        {
            // With 150 fame: 150 is at least level 2's 100 and below level 3's 250, so the level
            // is 2. Relative fame is 150 - 100 = 50, and the span to level 3 is 250 - 100 = 150.
            var clublevel = IoC.Get<IClublevelRepository>();
            clublevel.SetCache(150);
            Assert.Equal(2, clublevel.Get());
            Assert.True(clublevel.GetCurrentRelativeFame() == 50 && clublevel.GetNextClublevelRelativeFame() == 150);
            // The reward check is true at level 2, whose entry has a LootboxRef, and false at
            // level 3, whose entry has none.
            Assert.True(clublevel.GetNextLevel() == 3 && !clublevel.IsMaxClublevel() && clublevel.HasClublevelBelohnung());

            clublevel.SetCache(300); // the highest level: the bar is full
            // At the top level the next level stays 3 instead of going past the table.
            Assert.True(clublevel.Get() == 3 && clublevel.IsMaxClublevel() && clublevel.GetNextLevel() == 3 && !clublevel.HasClublevelBelohnung());
            Assert.Equal(clublevel.GetCurrentRelativeFame(), clublevel.GetNextClublevelRelativeFame());
        }

        [Fact]
        public void BackendDeltaTime_TurnsTheServersTimesIntoTheClientsClock()
        {
            var deltaTime = new BackendDeltaTimeRepository();
            deltaTime.SetCache(DateTime.UtcNow.AddHours(2)); // the server's clock is two hours ahead
            var serverTime = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            // Normalize shifts a server time by the offset measured in SetCache, so it lands about
            // two hours earlier. The range allows for the time between the UtcNow call here and
            // the one inside the repository.
            Assert.InRange((serverTime - deltaTime.Normalize(serverTime)).TotalMinutes, 119.9, 120.1);
        }

        [Fact]
        public void SquadStrength_IsThePlayersStrengthWithTheMalusOfAWrongPosition_PerTeamPart()
        {
            // Each candidate gets a fresh id, so two players never share one.
            Func<Fussballspielerposition, int, FussballspielerCandidate> spieler = (position, staerke) =>
                new FussballspielerCandidate { Entity = new Fussballspieler { Id = Guid.NewGuid(), Position = position, Spielerstaerke = staerke } };
            var aufstellung = new Dictionary<Fussballspielerposition, FussballspielerCandidate>
            {
                { Fussballspielerposition.TW, spieler(Fussballspielerposition.MS, 70) }, // a striker in goal: -30
                { Fussballspielerposition.MS, spieler(Fussballspielerposition.TW, 20) }
            };

            var model = new StaerkeBerechnungRepository().GetMannschaftsstaerkeModel(aufstellung, new Spielsystem(), null);

            var tor = model.Mannschaftsteile.Find(x => x.Mannschaftsteil == Mannschaftsteil.Tor);
            var sturm = model.Mannschaftsteile.Find(x => x.Mannschaftsteil == Mannschaftsteil.Sturm);
            // Tor: the striker's 70 - 30 = 40, with a malus. Sturm: the goalkeeper in the MS slot
            // keeps his 20, because the package has no malus for TW played at MS.
            Assert.True(tor.TotalStaerke == 40 && tor.HasMalus && sturm.TotalStaerke == 20 && !sturm.HasMalus);
        }

        [Fact]
        public void DataPackage_ARefreshKeepsTheServersPackage_AndAnswersTheLookUpsFromIt()
        {
            // The server's copy moves level 3 down to 200 fame. So 220 fame reads as level 2 from
            // the seeded cache and as level 3 after the refresh.
            var package = Package();
            package.FameKonfiguration.FameConfigurationEntries[2].Fame = 200;
            // The table holds the package already serialized to JSON, which TableWWW serializes
            // once more when it answers.
            server.Answers["/Data/GetPackage"] = JsonConvert.SerializeObject(package);
            var repository = IoC.Get<IDataPackageRepository>();
            Assert.Equal(2, repository.GetClublevel(220));

            DataPackage refreshed = null;
            // Because TableWWW answers synchronously, refreshed is set by the time the next line
            // runs.
            repository.Refresh(result => refreshed = result);

            // The repository caches the very object it passes to the callback.
            Assert.Same(refreshed, repository.GetCache());
            Assert.Equal(3, repository.GetClublevel(220));
            Assert.True(repository.GetClubnameKonfiguration().ClublevelRequired == 2 && repository.GetFameKonfiguration().FameConfigurationEntries.Count == 3);
        }
    }
}

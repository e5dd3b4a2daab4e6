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
    using SetClubnameResult = Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname.SetClubnameResult;

    /// <summary>
    /// The repositories' own rules, and commands put through the real command pipeline and proxies to a server that
    /// answers from a table, so that each answer reaches the repository's cache as in the game.
    /// </summary>
    public class RepositoryTests
    {
        private class TableWWW : IWWW
        {
            public readonly Dictionary<string, object> Answers = new Dictionary<string, object>();
            public readonly List<string> Paths = new List<string>();

            public void SendRequest<TResult, TBody>(Request<TBody> request, Action<Response<TResult>> callback)
            {
                Paths.Add(request.Path);
                callback(new Response<TResult> { HttpCode = 200, BodyString = JsonConvert.SerializeObject(Answers[request.Path]), Request = request });
            }
        }

        private readonly TableWWW server = new TableWWW();
        private readonly List<object> published = new List<object>();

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
            IoC.Add(() => DomainEntityTests.Fake<IPritatorPlayerPrefs>.Of((m, a) => null), IoCLifespan.Singleton);
            IoC.Add(() => DomainEntityTests.Fake<ITrackingRepository>.Of((m, a) => null), IoCLifespan.Singleton);
            IoC.Add<IDataPackageRepository>(() => new DataPackageRepository(), IoCLifespan.Singleton);
            IoC.Add<IClublevelRepository>(() => new ClublevelRepository(), IoCLifespan.Singleton);
            pubSub.Subscribe<ClublevelRepositoryEvents>("test", ev => published.Add(ev));
            pubSub.Subscribe<ClubnameRepositoryEvents>("test", ev => published.Add(ev));
            pubSub.Subscribe<ResourcesRepositoryEvents>("test", ev => published.Add(ev));
            IoC.Get<IDataPackageRepository>().SetCache(Package());
        }

        // club levels 1, 2 (from 100 fame, with a reward) and 3 (from 250 fame); the name from club level 2 on, 3 to 10 letters
        private static DataPackage Package()
        {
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
            var clublevel = IoC.Get<IClublevelRepository>();
            clublevel.SetCache(150);
            Assert.Equal(2, clublevel.Get());
            Assert.True(clublevel.GetCurrentRelativeFame() == 50 && clublevel.GetNextClublevelRelativeFame() == 150);
            Assert.True(clublevel.GetNextLevel() == 3 && !clublevel.IsMaxClublevel() && clublevel.HasClublevelBelohnung());

            clublevel.SetCache(300); // the highest level: the bar is full
            Assert.True(clublevel.Get() == 3 && clublevel.IsMaxClublevel() && clublevel.GetNextLevel() == 3 && !clublevel.HasClublevelBelohnung());
            Assert.Equal(clublevel.GetCurrentRelativeFame(), clublevel.GetNextClublevelRelativeFame());
        }

        [Fact]
        public void Clublevel_AFameGainOverTheNextLevel_FetchesTheLevelsRewardIntoTheCache()
        {
            var clublevel = IoC.Get<IClublevelRepository>();
            clublevel.SetCache(90);
            server.Answers["/Lootbox/GetLastClublevelup"] = new LootboxContent { Currencies = { { ResourceType.Euro, 500 } } };

            clublevel.AddFame(5); // no level up, no reward to fetch
            Assert.Equal(new object[] { ClublevelRepositoryEvents.FameChanged }, published);
            Assert.Empty(server.Paths);

            clublevel.AddFame(20);
            Assert.Equal(2, clublevel.Get());
            Assert.Equal(new[] { "/Lootbox/GetLastClublevelup" }, server.Paths);
            Assert.True(clublevel.IsLastClublevelBelohnungCurrent());
            Assert.Equal(500, clublevel.GetLastClublevelBelohnung().Entity.Currencies[ResourceType.Euro]);
            Assert.Equal(new object[] { ClublevelRepositoryEvents.FameChanged,
                ClublevelRepositoryEvents.ClublevelChanged, ClublevelRepositoryEvents.ClublevelupBelohnungReceived }, published);
        }

        [Fact]
        public void Clubname_CanBeSetOnceFromItsClublevel_NamesAreCheckedBeforeTheyAreSent_AndTheServersAnswerIsKept()
        {
            var clubname = new ClubnameRepository();
            IoC.Get<IClublevelRepository>().SetCache(0);
            clubname.SetCache(null);
            Assert.False(clubname.CanSet()); // club level 1
            IoC.Get<IClublevelRepository>().SetCache(100);
            Assert.True(clubname.CanSet());

            var results = new List<SetClubnameResult>();
            clubname.SetClubname("", results.Add);
            clubname.SetClubname("FC", results.Add);
            clubname.SetClubname("Sportfreunde Ost", results.Add);
            clubname.SetClubname("FC Stern!", results.Add);
            Assert.Equal(new[] { SetClubnameResult.ErrorEmpty, SetClubnameResult.ErrorTooShort, SetClubnameResult.ErrorTooLong, SetClubnameResult.ErrorInvalidCharacters }, results);
            Assert.Empty(server.Paths);

            server.Answers["/Team/SetClubname"] = Evmefen.Shared.Enums.SetClubnameResult.ErrorExists;
            clubname.SetClubname("FC Stern", results.Add);
            Assert.True(results[4] == SetClubnameResult.ErrorAlreadyExists && clubname.Get() == null);

            server.Answers["/Team/SetClubname"] = Evmefen.Shared.Enums.SetClubnameResult.Ok;
            clubname.SetClubname("FC Stern", results.Add);
            Assert.True(results[5] == SetClubnameResult.ClubnameChanged && clubname.Get() == "FC Stern" && !clubname.CanSet());
            Assert.Equal(new object[] { ClubnameRepositoryEvents.ClubnameChanged }, published);
        }

        [Fact]
        public void Resources_TheMissingCashIsBoughtWithCoins_AndTheServersAnswerSetsBoth()
        {
            var resources = new ResourcesRepository();
            resources.SetCache(ResourceType.Euro, 50);
            resources.SetCache(ResourceType.PrilazaCoins, 10);
            Assert.True(resources.GetNeededCash(80) == 30 && resources.GetNeededCash(40) == 0 && !resources.HasEnough(new Resource(ResourceType.Euro, 80)));

            server.Answers["/Resources/BuyNeededCashByGold"] = new List<Resource> { new Resource(ResourceType.PrilazaCoins, 3), new Resource(ResourceType.Euro, 30) };
            bool bought = false;
            resources.BuyNeededCashByGold(new Resource(ResourceType.Euro, 30), ok => bought = ok);

            Assert.True(bought && resources.Get(ResourceType.PrilazaCoins) == 7 && resources.Get(ResourceType.Euro) == 80);
            Assert.Equal(new object[] { ResourcesRepositoryEvents.CoinsChanged }, published);
        }

        [Fact]
        public void BackendDeltaTime_TurnsTheServersTimesIntoTheClientsClock()
        {
            var deltaTime = new BackendDeltaTimeRepository();
            deltaTime.SetCache(DateTime.UtcNow.AddHours(2)); // the server's clock is two hours ahead
            var serverTime = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);
            Assert.InRange((serverTime - deltaTime.Normalize(serverTime)).TotalMinutes, 119.9, 120.1);
        }

        [Fact]
        public void SquadStrength_IsThePlayersStrengthWithTheMalusOfAWrongPosition_PerTeamPart()
        {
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
            Assert.True(tor.TotalStaerke == 40 && tor.HasMalus && sturm.TotalStaerke == 20 && !sturm.HasMalus);
        }

        [Fact]
        public void DataPackage_ARefreshKeepsTheServersPackage_AndAnswersTheLookUpsFromIt()
        {
            var package = Package();
            package.FameKonfiguration.FameConfigurationEntries[2].Fame = 200;
            server.Answers["/Data/GetPackage"] = JsonConvert.SerializeObject(package);
            var repository = IoC.Get<IDataPackageRepository>();
            Assert.Equal(2, repository.GetClublevel(220));

            DataPackage refreshed = null;
            repository.Refresh(result => refreshed = result);

            Assert.Same(refreshed, repository.GetCache());
            Assert.Equal(3, repository.GetClublevel(220));
            Assert.True(repository.GetClubnameKonfiguration().ClublevelRequired == 2 && repository.GetFameKonfiguration().FameConfigurationEntries.Count == 3);
        }
    }
}

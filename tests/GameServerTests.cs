namespace Prilaza.Tests
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Sockets;
    using System.Text;
    using Evmefen.Shared.Authorization;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Newtonsoft.Json;
    using Prilaza.Server;
    using Xunit;

    /// <summary>
    /// The game server's stand-in answers over HTTP as the client's proxies expect: a POST of the request's JSON,
    /// an answer that deserializes to the type the proxy declares (as the client's JsonSerializer reads it).
    /// </summary>
    public class GameServerTests : IDisposable
    {
        private static readonly JsonSerializerSettings ClientSettings = new JsonSerializerSettings
        {
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Error
        };

        private readonly HttpClient http = new HttpClient();
        private readonly GameServer server;

        public GameServerTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new GameServer(null, port);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
            http.Dispose();
        }

        private T Post<T>(string path, object body, Action<HttpResponseMessage> headers = null)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            HttpResponseMessage response = http.PostAsync(server.Url + path, content).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            headers?.Invoke(response);
            return JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result, ClientSettings);
        }

        private LoginResponse Login(Action<HttpResponseMessage> headers = null)
        {
            var info = new LoginInfo(null, null, new GuestAuth("device-1"));
            return Post<LoginResponse>("/Login/Login", info, headers);
        }

        [Fact]
        public void StartCallsAnswerWhatTheClientNeeds()
        {
            var request = new ServerInfoRequest { DeviceId = "device-1", ClientVersion = new EvmefenVersion(2, 3, 4) };
            DataPackage package = Post<ServerInfoResponse>("/ServerInfo/GetServerInfo", request).DataPackage;
            Assert.Equal(new EvmefenVersion(2, 3, 0), package.ClientMetadataKonfiguration.MinClientVersion);
            Assert.NotEmpty(package.BitteWartenConfiguration.Hints);
            Assert.NotNull(package.FeatureGebaeude.Single(x => x.Id == 3));
            Assert.NotEmpty(package.WeltpokalKonfiguration.WeltpokalStufen);
            Assert.Equal(package.DataPackageVersion, Post<EvmefenVersion>("/Data/GetVersion", string.Empty));
            Assert.NotNull(JsonConvert.DeserializeObject<DataPackage>(Post<string>("/Data/GetPackage", string.Empty), ClientSettings).TransfermarktGebaeude);

            LoginResponse login = Login(response =>
            {
                Assert.StartsWith("Bearer ", response.Headers.GetValues("Authorization").Single());
                Assert.Equal(server.State.Club.UserId.ToString(), response.Headers.GetValues("AuthorizationUserId").Single());
            });
            Assert.Equal(LoginError.None, login.LoginError);
            Assert.Equal("device-1", login.GuestId);
            Assert.NotEmpty(login.LoginContext.Vereinsgelaende.MapEntries);
            Assert.All(login.LoginContext.Vereinsgelaende.MapEntries, x => Assert.Contains(x.InstanceId, login.LoginContext.GebaeudeInstances.Keys));
            Assert.Equal(11, login.LoginContext.DefaultMatchplan.Aufstellung.Count(x => x.Value != Guid.Empty));
        }

        [Fact]
        public void WritesChangeTheClub()
        {
            Assert.Equal(SetClubnameResult.ErrorTooShort, Post<SetClubnameResult>("/Team/SetClubname", "FC"));
            Assert.Equal(SetClubnameResult.Ok, Post<SetClubnameResult>("/Team/SetClubname", "Standin FC"));
            Assert.Equal("Standin FC", Login().LoginContext.TeamName);

            int cash = Login().LoginContext.Cash;
            var bauen = new BauenGebaeudeRequest { GebaeudeUniqueId = "Lootbox_1", BauPosition = new VereinsgelaendeVector(2, 2) };
            long instanceId = Post<long>("/Gebaeude/BauenGebaeude", bauen);
            Assert.Equal(-1L, Post<long>("/Gebaeude/BauenGebaeude", bauen)); // the ground is taken (and Lootbox_1 has a limit of one)
            var context = Login().LoginContext;
            Assert.True(context.GebaeudeInstances[instanceId].IsBaustelle);
            Assert.Equal(cash - server.State.DataPackage.LootboxGebaeude[0].BauLimitierung[0].Cost.Value, context.Cash);

            var spieler = context.Team.Take(2).Select(x => x.Id).ToList();
            var training = new StartTrainingRequest { GebaeudeInstanceId = 2, SlotIndex = 0, TrainingsitemId = 1, Fussballspieler = spieler };
            Assert.True(Post<bool>("/Training/StartTraining", training));
            Assert.False(Post<TrainingReward>("/Training/AbholenTraining", new AbholungTrainingRequest { GebaeudeInstanceId = 2, SlotIndex = 0 }).IsValid);
            server.State.Clock = () => DateTime.UtcNow.AddMinutes(2);
            Assert.True(Post<TrainingReward>("/Training/AbholenTraining", new AbholungTrainingRequest { GebaeudeInstanceId = 2, SlotIndex = 0 }).IsValid);
            Assert.Equal(20, Post<Fussballspieler[]>("/Team/Get", string.Empty).First(x => x.Id == spieler[0]).Trainingspunkte);
        }
    }
}

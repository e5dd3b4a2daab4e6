// The game server's stand-in: the club and what the server keeps beside it, in memory, starting from seed.json.
namespace Prilaza.Server
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Spieleralterung;
    using Evmefen.Shared.Entities.Tutorial;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.RestEntity;
    using Evmefen.Shared.UIEntities;
    using Newtonsoft.Json;

    public class ServerState
    {
        /// <summary>
        /// The LoginContext carries Cash and Coins; these are their resource types (LootboxContent, Resource).
        /// </summary>
        public static readonly ResourceType Cash = ResourceType.Euro;
        public static readonly ResourceType Coins = ResourceType.PrilazaCoins;

        public ServerState()
        {
            TransfermarktPool = new List<Fussballspieler>();
            Spielberichte = new Dictionary<Guid, Spielbericht>();
            Retired = new List<Fussballspieler>();
            LigaTeamnamen = new List<string>();
            LigaGegenspieler = new Dictionary<Guid, Gegenspieler>();
        }

        #region From the seed

        /// <summary>
        /// The game's data: ServerInfo carries it, /Data/GetPackage serves it.
        /// </summary>
        public DataPackage DataPackage { get; set; }

        /// <summary>
        /// The club: what /Login/Login answers, and what every other call reads and changes.
        /// </summary>
        public LoginContext Club { get; set; }

        /// <summary>
        /// The players the transfer market offers, in turn.
        /// </summary>
        public List<Fussballspieler> TransfermarktPool { get; set; }

        /// <summary>
        /// The names of the opponents the club meets in its league (MatchHandlers.LigaBeitreten).
        /// </summary>
        public List<string> LigaTeamnamen { get; set; }

        #endregion

        #region Kept by the server

        public Dictionary<Guid, Spielbericht> Spielberichte { get; set; }

        /// <summary>
        /// Players whose career ended (/Team/GetFussballspielerKarriereEnde).
        /// </summary>
        public List<Fussballspieler> Retired { get; set; }

        /// <summary>
        /// The league's opponents by their team id.
        /// </summary>
        public Dictionary<Guid, Gegenspieler> LigaGegenspieler { get; set; }

        /// <summary>
        /// Set to make /ServerInfo/GetServerInfo report maintenance.
        /// </summary>
        public MaintenanceStatus Maintenance { get; set; }

        public string FacebookToken { get; set; }

        /// <summary>
        /// Facebook tokens and social player ids that other clubs are connected to: connecting one of them answers AlreadyConnected.
        /// </summary>
        public List<string> AccountsOfOtherClubs { get; set; } = new List<string>();

        /// <summary>
        /// The club level whose level-up lootbox the club was given (at first the seed's level), and what it held.
        /// </summary>
        public int ClublevelupClublevel { get; set; }

        public LootboxContent ClublevelupContent { get; set; }

        /// <summary>
        /// Counts the draws of lootboxes and transfer offers, so that each draw takes the next entry.
        /// </summary>
        public int Draws { get; set; }

        /// <summary>
        /// When time last ran for the trainings.
        /// </summary>
        public DateTime LastTick { get; set; }

        #endregion

        /// <summary>
        /// The server's clock (tests may move it).
        /// </summary>
        [JsonIgnore]
        public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;

        [JsonIgnore]
        public DateTime Now
        {
            get { return Clock(); }
        }

        public static ServerState Load(string seedPath)
        {
            var state = JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(seedPath));
            state.Prepare();
            return state;
        }

        /// <summary>
        /// A new club's dates start now: birthdays one ageing interval ahead, the first transfer offers; a new club's
        /// tutorial progress (each chapter at its first section) is made from the tutorial configuration.
        /// </summary>
        private void Prepare()
        {
            if (Club.TutorialProgress == null)
            {
                Club.TutorialProgress = DataPackage.TutorialKonfiguration.CreateTutorialProgess() ?? new TutorialProgress();
            }

            TimeSpan alterung = DataPackage.SpieleralterungKonfiguration.AlterungsIntervall.ToTimeSpan();
            foreach (Fussballspieler spieler in Club.Team.Concat(TransfermarktPool).Where(x => x.NextGeburtstag == default(DateTime)))
            {
                spieler.NextGeburtstag = Now + alterung;
            }

            LastTick = Now;
            ClublevelupClublevel = Clublevel;
            if (Club.TransfermarktAngebote.Angebote.Count == 0)
            {
                TransfermarktHandlers.NeueAngebote(this);
            }
        }

        /// <summary>
        /// Runs before every call: what time changes on its own (running trainings, the players' birthdays).
        /// </summary>
        public void Tick()
        {
            if (Now > LastTick)
            {
                TrainingHandlers.Advance(this, Now - LastTick);
                LastTick = Now;
            }

            AlterungsHelper.MakeFussballspielerOlder(Club.Team, Now, DataPackage.SpieleralterungKonfiguration, DataPackage.FussballspielerTalente);
        }

        #region Resources

        public int Get(ResourceType type)
        {
            return type == Coins ? Club.Coins : type == Cash ? Club.Cash : 0;
        }

        public void Add(ResourceType type, int amount)
        {
            if (type == Coins)
            {
                Club.Coins += amount;
            }
            else if (type == Cash)
            {
                Club.Cash += amount;
            }
        }

        /// <summary>
        /// Takes the cost if the club has it; false (and nothing taken) if not.
        /// </summary>
        public bool Pay(Resource cost)
        {
            if (cost == null || cost.Value <= 0)
            {
                return true;
            }

            if (Get(cost.Type) < cost.Value)
            {
                return false;
            }

            Add(cost.Type, -cost.Value);
            return true;
        }

        public List<Resource> Resources()
        {
            return new List<Resource> { new Resource(Cash, Club.Cash), new Resource(Coins, Club.Coins) };
        }

        #endregion

        #region Club

        public int Clublevel
        {
            get { return DataPackage.GetClublevel(Club.FamePunkte); }
        }

        public Fussballspieler Spieler(Guid id)
        {
            return Club.Team.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Takes a player out of the squad and out of every lineup.
        /// </summary>
        public void RemoveSpieler(Fussballspieler spieler)
        {
            Club.Team.Remove(spieler);
            IEnumerable<Matchplan> matchplaene = new[] { Club.DefaultMatchplan, Club.WeltpokalMatchplan }.Concat(Club.LigaMatchplan.Values);
            foreach (Matchplan matchplan in matchplaene)
            {
                foreach (var position in matchplan.Aufstellung.Where(x => x.Value == spieler.Id).Select(x => x.Key).ToList())
                {
                    matchplan.Aufstellung[position] = Guid.Empty;
                }
            }
        }

        public int ItemCount(string uniqueId)
        {
            Inventar inventar = Club.Inventar;
            var stacks = new[]
            {
                inventar.Forschungsdokument, inventar.LootboxRef, inventar.Motivationsbonus, inventar.Spezialaktion, inventar.Spielerfaehigkeit,
                inventar.Spielsystem, inventar.TaktikItemDefensiv, inventar.TaktikItemOffensiv, inventar.TrainingsItem, inventar.ZwischenItem
            };
            return stacks.Where(x => x != null).SelectMany(x => x).Where(x => x.ItemId == uniqueId).Sum(x => x.Count);
        }

        /// <summary>
        /// Takes items; false (and nothing taken) if the club has fewer.
        /// </summary>
        public bool TakeItems(Dictionary<string, int> items)
        {
            if (items == null || items.Any(x => ItemCount(x.Key) < x.Value))
            {
                return items == null;
            }

            foreach (var item in items)
            {
                for (int i = 0; i < item.Value; i++)
                {
                    Club.Inventar.RemoveItem(item.Key);
                }
            }

            return true;
        }

        /// <summary>
        /// Gives what a lootbox, a reward or a shop container holds: items into the inventar, currencies to the resources.
        /// </summary>
        public LootboxContent Give(LootboxContent content)
        {
            foreach (var item in content.Items)
            {
                Club.Inventar.AddItemWithAmount(item.Key, item.Value);
            }

            foreach (var currency in content.Currencies)
            {
                Add(currency.Key, currency.Value);
            }

            return content;
        }

        #endregion

        #region Gebaeude

        public GebaeudeInstance Instance(long instanceId)
        {
            GebaeudeInstance instance;
            return Club.GebaeudeInstances.TryGetValue(instanceId, out instance) ? instance : null;
        }

        public Gebaeude Gebaeude(string uniqueId)
        {
            if (DataPackage.MannschaftsquartierGebaeude != null && uniqueId == DataPackage.MannschaftsquartierGebaeude.UniqueId)
            {
                return DataPackage.MannschaftsquartierGebaeude;
            }

            return DataPackage.GetGebaeude(uniqueId);
        }

        public long NewInstanceId()
        {
            return Club.GebaeudeInstances.Keys.DefaultIfEmpty(0).Max() + 1;
        }

        #endregion
    }
}

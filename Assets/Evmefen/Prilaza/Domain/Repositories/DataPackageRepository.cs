/*
 * Serves read access to one shared DataPackage held in a static cache, with asynchronous loading
 * through the command pipeline and a synchronous fallback to player prefs. Get and Refresh queue
 * commands on the pipeline resolved from IoC, and their callbacks run only when the pipeline
 * executes those commands. Get reuses an already cached package, while Refresh always fetches a
 * new one. GetCache fills an empty cache from player prefs, and SetCache writes to memory and to
 * player prefs. The synchronous lookups other than GetCache read Cache.Data without a null check,
 * so one of those four methods must have filled the cache first.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Kaderlimit;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Entities.Spieleralterung;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using Enums = Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class DataPackageRepository : IDataPackageRepository
    {
        /// <summary>
        /// Static, so every instance of this repository and of any subclass shares the same
        /// package. Filling it through one instance makes it visible to all others.
        /// </summary>
        protected static readonly Cache<DataPackage> Cache = new Cache<DataPackage>();

        /// <summary>
        /// Resolved from IoC on every access instead of being stored, so commands go to whatever
        /// pipeline is registered at call time.
        /// </summary>
        public ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }

        /// <summary>
        /// Even when the package is already cached, the callback is wrapped in a command instead of
        /// being invoked inline. This keeps the ordering the same in both branches: the callback
        /// always runs after commands queued before it.
        /// </summary>
        public void Get(System.Action<DataPackage> callback)
        {
            if (Cache.Data != null) {
                CommandPipeline.Add(new ActionCommand(() => {
                    callback(Cache.Data);
                }));
            } else {
                // Cache.Data is assigned before the callback runs, so lookups made inside the
                // callback already see the new package. Two Get calls made before the first
                // response arrives each queue a fetch, because the cache stays empty until one of
                // them completes.
                var getDataPackageCommand = new GetDataPackageCommand(datapackageSerialized => {
                    var datapackage = JsonConvert.DeserializeObject<DataPackage>(datapackageSerialized);
                    Cache.Data = datapackage;
                    callback(datapackage);
                });
                CommandPipeline.Add(getDataPackageCommand);
            }
        }

        /// <summary>
        /// Never goes to the network. If player prefs yield null, the cache stays empty and the
        /// next call tries player prefs again.
        /// </summary>
        public DataPackage GetCache()
        {
            if (Cache.Data == null) {
                Cache.Data = IoC.Get<IPritatorPlayerPrefs>().GetDataPackage();
            }
            return Cache.Data;
        }

        /// <summary>
        /// Also persists the package, so a later GetCache on an empty cache (for example after a
        /// restart) can restore it from player prefs.
        /// </summary>
        public void SetCache(DataPackage datapackage)
        {
            Cache.Data = datapackage;
            IoC.Get<IPritatorPlayerPrefs>().SetDataPackage(datapackage);
        }

        /// <summary>
        /// Convert.ToInt32 rounds the fractional seconds to the nearest integer, with ties going to
        /// even, so 90.5 seconds gives 90. A span too large for an int throws OverflowException.
        /// </summary>
        public int GetSecondsTillNewSeasonStarts()
        {
            return System.Convert.ToInt32(Cache.Data.Matchmaking.SeasonUpdateTime.ToTimeSpan().TotalSeconds);
        }

        /// <summary>
        /// With a multiplier of 2 and a boost duration of 15 minutes, the text is "2x Boost:
        /// 15Min". The float is formatted with the current culture.
        /// </summary>
        public string GetBoostReward()
        {
            return
                GetTrainingBoostMultiplier() + "x Boost: " + Cache.Data.Trainingskonfiguration.BeschleunigungDauer.ToTimeSpan().Minutes + "Min";
        }

        /// <summary>
        /// Unlike Get, the cached package is invalidated before the fetch is queued, so the new
        /// package always replaces it. The fetched package is kept only in memory; only SetCache
        /// writes to player prefs.
        /// </summary>
        public void Refresh(System.Action<DataPackage> callback)
        {
            Cache.InvalidateCache();
            var getDataPackageCommand = new GetDataPackageCommand(datapackageSerialized => {
                var datapackage = JsonConvert.DeserializeObject<DataPackage>(datapackageSerialized);
                Cache.Data = datapackage;
                callback(datapackage);
            });
            CommandPipeline.Add(getDataPackageCommand);
        }

        /// <summary>
        /// ItemHelper splits the unique id into an entity type and a numeric id, and the matching
        /// per-type lookup is called. A known type with an unknown id returns null. An entity type
        /// not listed here throws NotSupportedException.
        /// </summary>
        public Item GetItem(string uniqueId)
        {
            switch (ItemHelper.GetItemType(uniqueId)) {
                case Enums.EntityType.TrainingsItem:
                    return GetTrainingsItem(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.Spielsystem:
                    return GetSpielsystem(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.Spezialaktion:
                    return GetSpezialaktion(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.Forschungsdokument:
                    return GetForschungsdokument(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.LootboxRef:
                    return GetLootboxRef(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.ZwischenItem:
                    return GetZwischenItem(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.TaktikItemDefensiv:
                    return GetDefensivTaktikItem(ItemHelper.GetId(uniqueId));
                case Enums.EntityType.TaktikItemOffensiv:
                    return GetOffensivTaktikItem(ItemHelper.GetId(uniqueId));
                default:
                    throw new System.NotSupportedException(string.Format("Itemtype {0} is not supported", ItemHelper.GetItemType(uniqueId)));
            }
        }

        /// <summary>
        /// Like the other id lookups below, this returns the first entry with a matching Id, or
        /// null when none matches. If the package holds duplicate ids, the later entries are never
        /// returned.
        /// </summary>
        public Item GetOffensivTaktikItem(long id)
        {
            return Cache.Data.TaktikItemOffensiv.FirstOrDefault(x => x.Id == id);
        }

        public Item GetDefensivTaktikItem(long id)
        {
            return Cache.Data.TaktikItemDefensiv.FirstOrDefault(x => x.Id == id);
        }

        public IList<Spielsystem> GetAllSpielsystem()
        {
            return Cache.Data.Spielsystem;
        }

        public Spezialaktion GetSpezialaktion(long id)
        {
            return Cache.Data.Spezialaktion.FirstOrDefault(x => x.Id == id);
        }

        public Spielsystem GetSpielsystem(long id)
        {
            return Cache.Data.Spielsystem.FirstOrDefault(x => x.Id == id);
        }

        public IList<Spezialaktion> GetAllSpezialaktion()
        {
            return Cache.Data.Spezialaktion;
        }

        public IList<TrainingsItem> GetAllTrainingItems()
        {
            return Cache.Data.TrainingsItem;
        }

        public IList<ZwischenItem> GetAllZwischenItems()
        {
            return Cache.Data.ZwischenItem;
        }

        public TrainingsItem GetTrainingsItem(long id)
        {
            return Cache.Data.TrainingsItem.FirstOrDefault(x => x.Id == id);
        }

        public IList<LootboxRef> GetAllLootboxRefs()
        {
            return Cache.Data.LootboxRef;
        }

        public LootboxRef GetLootboxRef(long id)
        {
            return Cache.Data.LootboxRef.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Matches on UniqueId using ordinal, case-sensitive string equality, unlike the numeric-id
        /// overload above.
        /// </summary>
        public LootboxRef GetLootboxRef(string uniqueId)
        {
            return Cache.Data.LootboxRef.FirstOrDefault(x => x.UniqueId == uniqueId);
        }

        public IList<TrainingsGebaeude> GetAllTrainingGebaeude()
        {
            return Cache.Data.TrainingsGebaeude;
        }

        public IList<LootboxGebaeude> GetAllLootboxGebaeude()
        {
            return Cache.Data.LootboxGebaeude;
        }

        public IList<ItemGebaeude> GetAllItemGebaeude()
        {
            return Cache.Data.ItemGebaeude;
        }

        public IList<DekoGebaeude> GetAllDekoGebaeude()
        {
            return Cache.Data.DekoGebaeude;
        }

        public TrainingsGebaeude GetTrainingsGebaeude(long gebaeudeId)
        {
            return Cache.Data.TrainingsGebaeude.FirstOrDefault(x => x.Id == gebaeudeId);
        }

        public LootboxGebaeude GetLootboxGebaeude(long gebaeudeId)
        {
            return Cache.Data.LootboxGebaeude.FirstOrDefault(x => x.Id == gebaeudeId);
        }

        public ItemGebaeude GetItemGebaeude(long gebaeudeId)
        {
            return Cache.Data.ItemGebaeude.FirstOrDefault(x => x.Id == gebaeudeId);
        }

        public DekoGebaeude GetDekoGebaeude(long gebaeudeId)
        {
            return Cache.Data.DekoGebaeude.FirstOrDefault(x => x.Id == gebaeudeId);
        }

        public FeatureGebaeude GetFeatureGebaeude(long gebaeudeId)
        {
            return Cache.Data.FeatureGebaeude.FirstOrDefault(x => x.Id == gebaeudeId);
        }

        public TransfermarktGebaeude GetTransfermarktGebaeude()
        {
            return Cache.Data.TransfermarktGebaeude;
        }

        public MannschaftsquartierGebaeude GetMannschaftsquartierGebaeude()
        {
            return Cache.Data.MannschaftsquartierGebaeude;
        }

        /// <summary>
        /// A new list is built on every call, in a fixed order: the lootbox, training, item, deko
        /// and feature buildings, then the single transfer market building and the team quarters
        /// building. Its count is the sum of the five lists plus two, and the last two entries are
        /// added even if they are null.
        /// </summary>
        public List<Gebaeude> GetAllGebaeude()
        {
            var gebaeudeListe = new List<Gebaeude>();

            gebaeudeListe.AddRange(Cache.Data.LootboxGebaeude.Cast<Gebaeude>());
            gebaeudeListe.AddRange(Cache.Data.TrainingsGebaeude.Cast<Gebaeude>());
            gebaeudeListe.AddRange(Cache.Data.ItemGebaeude.Cast<Gebaeude>());
            gebaeudeListe.AddRange(Cache.Data.DekoGebaeude.Cast<Gebaeude>());
            gebaeudeListe.AddRange(Cache.Data.FeatureGebaeude.Cast<Gebaeude>());
            gebaeudeListe.Add(Cache.Data.TransfermarktGebaeude);
            gebaeudeListe.Add(Cache.Data.MannschaftsquartierGebaeude);

            return gebaeudeListe;
        }

        public IList<Forschungsdokument> GetAllForschungsdokumente()
        {
            return Cache.Data.Forschungsdokument;
        }

        public IList<Lootbox> GetLootboxes()
        {
            return Cache.Data.Lootboxes;
        }

        /// <summary>
        /// Name.Equals compares case-sensitively, so "Gold" does not match "gold". The first match
        /// wins.
        /// </summary>
        public Lootbox GetLootbox(string lootboxName)
        {
            return Cache.Data.Lootboxes.FirstOrDefault(x => x.Name.Equals(lootboxName));
        }

        /// <summary>
        /// The resolution from lootbox reference to lootbox is done by the DataPackage itself.
        /// </summary>
        public Lootbox GetLootboxByRef(string lootboxRef)
        {
            return Cache.Data.GetLootboxByLootboxRef(lootboxRef);
        }

        public Forschungsdokument GetForschungsdokument(long id)
        {
            return Cache.Data.Forschungsdokument.FirstOrDefault(x => x.Id == id);
        }

        public Spielerfaehigkeit GetSpielerFaehigkeit(long id)
        {
            return Cache.Data.Spielerfaehigkeit.FirstOrDefault(x => x.Id == id);
        }

        public int GetMinimumFussballspielerInAufstellung()
        {
            return Cache.Data.Matchmaking.MinimumAufstellung;
        }

        public IList<IngameShopKategorie> GetAllIngameShopKategories()
        {
            return Cache.Data.IngameShopKategorie;
        }

        /// <summary>
        /// Only three of the entity types accepted by GetItem are handled here; any other type
        /// throws NotSupportedException. The lookup result is dereferenced directly, so an id
        /// missing from the package raises NullReferenceException instead of returning a default.
        /// </summary>
        public Raritaetsstufe GetRaritaetsstufe(string uniqueId)
        {
            switch (ItemHelper.GetItemType(uniqueId)) {
                case Enums.EntityType.TrainingsItem:
                    return GetTrainingsItem(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
                case Enums.EntityType.Spielsystem:
                    return GetSpielsystem(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
                case Enums.EntityType.Spezialaktion:
                    return GetSpezialaktion(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
                default:
                    throw new System.NotSupportedException(string.Format("Itemtype {0} is not supported", ItemHelper.GetItemType(uniqueId)));
            }
        }

        public Trainingskonfiguration GetTrainingskonfiguration()
        {
            return Cache.Data.Trainingskonfiguration;
        }

        public ClubnameKonfiguration GetClubnameKonfiguration()
        {
            return Cache.Data.ClubnameKonfiguration;
        }

        public BitteWartenConfiguration GetBitteWartenConfiguration()
        {
            return Cache.Data.BitteWartenConfiguration;
        }

        /// <summary>
        /// When the package carries no client metadata configuration, a warning is logged and a
        /// fresh default instance is returned on each call. Callers never get null, but changes
        /// made to that instance are not kept in the cache.
        /// </summary>
        public ClientMetadataKonfiguration GetClientMetadataKonfiguration()
        {
            if (Cache.Data.ClientMetadataKonfiguration == null) {
                Debug.LogWarning("Missing ClientMetdaKonfiguration!");
                return new ClientMetadataKonfiguration();
            }

            return Cache.Data.ClientMetadataKonfiguration;
        }

        public FameKonfiguration GetFameKonfiguration()
        {
            return Cache.Data.FameKonfiguration;
        }

        /// <summary>
        /// The talent is found by its tier, then its upgrade table is indexed by player strength. A
        /// missing tier logs an error and returns 0, while a missing strength returns 0 silently.
        /// For example, if strength 5 needs 200 experience points, the result is 200, and strength
        /// 6 with no entry gives 0.
        /// </summary>
        public int GetMaxXp(Enums.FussballspielerTalentStufe stufe, int spielerstaerke)
        {
            var stufeIndex = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
            if (stufeIndex == null) {
                Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
                return 0;
            }

            if (!stufeIndex.FussballspielerAufwertung.ContainsKey(spielerstaerke)) {
                return 0;
            }

            return stufeIndex.FussballspielerAufwertung[spielerstaerke].BenoetigteErfahrungspunkte;
        }

        /// <summary>
        /// Same lookup as GetMaxXp, but it returns the training points required instead of the
        /// experience points.
        /// </summary>
        public int GetMaxTp(Enums.FussballspielerTalentStufe stufe, int spielerstaerke)
        {
            var stufeIndex = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
            if (stufeIndex == null) {
                Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
                return 0;
            }

            if (!stufeIndex.FussballspielerAufwertung.ContainsKey(spielerstaerke)) {
                return 0;
            }

            return stufeIndex.FussballspielerAufwertung[spielerstaerke].BenoetigteTrainingspunkte;
        }

        public float GetTrainingBoostMultiplier()
        {
            return Cache.Data.Trainingskonfiguration.BeschleunigungMultiplikator;
        }

        /// <summary>
        /// Returns the same training item data as GetAllTrainingItems, typed as a List.
        /// </summary>
        public List<TrainingsItem> GetTrainingsItems()
        {
            return Cache.Data.TrainingsItem;
        }

        public ZwischenItem GetZwischenItem(long id)
        {
            return Cache.Data.ZwischenItem.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Same two-step lookup as GetMaxXp, but the whole entry is returned. Both missing cases
        /// yield null, so callers must check the result before use.
        /// </summary>
        public FussballspielerAufwertungEntry GetFussballspielerAufwertungEntry(Enums.FussballspielerTalentStufe stufe, int spielerstaerke)
        {
            var stufeIndex = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
            if (stufeIndex == null) {
                Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
                return null;
            }

            if (!stufeIndex.FussballspielerAufwertung.ContainsKey(spielerstaerke)) {
                return null;
            }

            return stufeIndex.FussballspielerAufwertung[spielerstaerke];
        }

        /// <summary>
        /// A linear scan in package order: the first training item whose Spielerfaehigkeit
        /// collection contains the id wins. If none matches, null is returned.
        /// </summary>
        public TrainingsItem GetTrainingsItemForSpielerfaehigkeit(string uniqueId)
        {
            foreach (var trainingsItem in GetTrainingsItems()) {
                if (trainingsItem.Spielerfaehigkeit.Contains(uniqueId)) {
                    return trainingsItem;
                }
            }

            return null;
        }

        public Baumenu GetBauMenu()
        {
            return Cache.Data.Baumenu;
        }

        public MalusFussballspielerPositionen GetMalusFussballspielerPositionen()
        {
            return Cache.Data.MalusFussballspielerPositionen;
        }

        public Dictionary<Enums.Fussballspielerposition, int> GetSpielsystemGewichtugskorrektur()
        {
            return Cache.Data.SpielsystemGewichtunskorrekturen.SpielsystemGewichtunskorrekturEntries;
        }

        public List<TaktikItemOffensiv> GetOffensivTaktikItems()
        {
            return Cache.Data.TaktikItemOffensiv;
        }

        public List<TaktikItemDefensiv> GetDefensivTaktikItems()
        {
            return Cache.Data.TaktikItemDefensiv;
        }

        public List<TaktikSlot> GetOffensivTaktikSlots()
        {
            return Cache.Data.TaktikSlotsOffensiv;
        }

        public List<TaktikSlot> GetDefensivTaktikSlots()
        {
            return Cache.Data.TaktikSlotsDefensiv;
        }

        public LigaKonfiguration GetLigaKonfiguration()
        {
            return Cache.Data.LigaKonfiguration;
        }

        public WeltpokalKonfiguration GetWeltpokalKonfiguration()
        {
            return Cache.Data.WeltpokalKonfiguration;
        }

        public TutorialKonfiguration GetTutorialKonfiguration()
        {
            return Cache.Data.TutorialKonfiguration;
        }

        public HoverIconKonfiguration GetHoverIconKonfiguration()
        {
            return Cache.Data.HoverIconKonfiguration;
        }

        /// <summary>
        /// Converting fame to a club level is left entirely to DataPackage.GetClublevel.
        /// </summary>
        public int GetClublevel(int fame)
        {
            return Cache.Data.GetClublevel(fame);
        }

        /// <summary>
        /// A missing tier returns null here without logging, unlike GetMaxXp and GetMaxTp.
        /// </summary>
        public AlterungsEffektKonfiguration GetFussballSpielerAlterungsConfig(Enums.FussballspielerTalentStufe stufe)
        {
            var talent = Cache.Data.FussballspielerTalente.FirstOrDefault(m => m.Stufe == stufe);
            return talent != null ? talent.AlterungsEffektKonfiguration : null;
        }

        public SpieleralterungKonfiguration GetSpielerAlterungKonfiguration()
        {
            return Cache.Data.SpieleralterungKonfiguration;
        }

        public List<FussballspielerTalent> GetFussballspielerTalents()
        {
            return Cache.Data.FussballspielerTalente;
        }

        public TransfermarktPreisKonfiguration GetTransfermarktPreisKonfiguration()
        {
            return Cache.Data.TransfermarktPreisKonfiguration;
        }

        public SpecialOfferKonfiguration GetSpecialOfferKonfiguration()
        {
            return Cache.Data.SpecialOfferKonfiguration;
        }

        /// <summary>
        /// Matched by UniqueId with ordinal equality; returns null if no list has that id.
        /// </summary>
        public Itemliste GetItemListe(string uniqueId)
        {
            return Cache.Data.Itemlisten.FirstOrDefault(x => x.UniqueId == uniqueId);
        }

        /// <summary>
        /// Leaves the cache untouched: the callback is handed straight to the queued command and
        /// receives the version only when that command runs.
        /// </summary>
        public void GetDatapackageVersion(System.Action<EvmefenVersion> callbackDatapackageReceived)
        {
            CommandPipeline.Add(new GetDatapackageVersionCommand(callbackDatapackageReceived));
        }

        /// <summary>
        /// Read from the cached package with no fallback, like the other configuration getters.
        /// </summary>
        public GoldCashFormula GetGoldCashFormula()
        {
            return Cache.Data.GoldCashFormula;
        }
    }
}

/*
 * Holds a serializable bundle of configuration objects and entity lists, offers lookups that turn
 * unique ids or names into entries from those lists, and checks the whole bundle for consistency.
 * The lookups read the lists directly. Most of them assume the lists are non-null, and only
 * GetAllItems checks each list before using it. HasErrors wraps this instance in a
 * DatapackageErrorHandling and passes that wrapper to the HasError method of each section. This
 * lets any section check its references against the rest of the package. Validation stops at the
 * first problem and returns its message, so an empty string means every check passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Entities.Kaderlimit;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Entities.Nachwuchsspieler;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Entities.Spieleralterung;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.Entities.Weltpokal;
using Evmefen.Shared.UIEntities;
using TaktikItemDefensiv = Evmefen.Shared.Entities.Items.TaktikItemDefensiv;
using TaktikItemOffensiv = Evmefen.Shared.Entities.Items.TaktikItemOffensiv;
using ZwischenItem = Evmefen.Shared.Entities.Items.ZwischenItem;

#pragma warning disable 612
namespace Evmefen.Shared.Entities
{
    /// <summary>
    /// Only properties marked DataMember take part in data contract serialization. The lookup and
    /// validation methods are not serialized and work on whatever the properties hold at call time.
    /// </summary>
    [DataContract]
    public class DataPackage
    {
        /// <summary>
        /// Gives every list and most configuration objects an empty default, so code that builds a
        /// package by hand can add entries and call lookups without null checks.
        /// DataContractSerializer does not run constructors when it deserializes, so these defaults
        /// do not apply to packages that are read back. Members missing from the serialized data
        /// stay null there. TransfermarktGebaeude, TransfermarktPreisKonfiguration,
        /// MannschaftsquartierGebaeude, NachwuchsspielerKonfiguration, Baumenu, Vereinsgelaende and
        /// HoverIconKonfiguration are not set here, so HasErrors reports them as null until they
        /// are assigned.
        /// </summary>
        public DataPackage()
        {
            Forschungsdokument = new List<Forschungsdokument>();
            LootboxRef = new List<LootboxRef>();
            Motivationsbonus = new List<Motivationsbonus>();
            Spezialaktion = new List<Spezialaktion>();
            Spielerfaehigkeit = new List<Spielerfaehigkeit>();
            Spielsystem = new List<Spielsystem>();
            TaktikItemDefensiv = new List<TaktikItemDefensiv>();
            TaktikItemOffensiv = new List<TaktikItemOffensiv>();
            TrainingsItem = new List<TrainingsItem>();
            ZwischenItem = new List<ZwischenItem>();
            Trainingskonfiguration = new Trainingskonfiguration();
            Matchmaking = new Matchmaking();
            FussballspielerAvatarGenerierung = new FussballspielerAvatarGenerierung();
            FussballspielerGenerierung = new List<FussballspielerGenerierung>();
            FameKonfiguration = new FameKonfiguration();
            BitteWartenConfiguration = new BitteWartenConfiguration();
            ClientMetadataKonfiguration = new ClientMetadataKonfiguration();
            ClubnameKonfiguration = new ClubnameKonfiguration();
            TeamGenerierung = new TeamGenerierung();
            Spielberechnung = new Spielberechnung();
            Startressourcen = new Startressourcen();
            IngameShopKategorie = new List<IngameShopKategorie>();
            GebaeudeFreischaltung = new List<GebaeudeFreischaltung>();
            Lootboxes = new List<Lootbox>();
            Itemlisten = new List<Itemliste>();
            FussballspielerTalente = new List<FussballspielerTalent>();
            FeatureGebaeude = new List<FeatureGebaeude>();
            TrainingsGebaeude = new List<TrainingsGebaeude>();
            LootboxGebaeude = new List<LootboxGebaeude>();
            ItemGebaeude = new List<ItemGebaeude>();
            ZwischenItem = new List<ZwischenItem>();
            DekoGebaeude = new List<DekoGebaeude>();
            LandschaftsGebaeude = new List<LandschaftsGebaeude>();
            MalusFussballspielerPositionen = new MalusFussballspielerPositionen();
            SpielsystemGewichtunskorrekturen = new SpielsystemGewichtungskorrekturConfiguration();
            TaktikItemOffensiv = new List<TaktikItemOffensiv>();
            TaktikItemDefensiv = new List<TaktikItemDefensiv>();
            TaktikSlotsOffensiv = new List<TaktikSlot>();
            TaktikSlotsDefensiv = new List<TaktikSlot>();
            LigaKonfiguration = new LigaKonfiguration();
            TutorialKonfiguration = new TutorialKonfiguration();
            WeltpokalKonfiguration = new WeltpokalKonfiguration();
            DataPackageVersion = new EvmefenVersion();
            SpieleralterungKonfiguration = new SpieleralterungKonfiguration();
            SpecialOfferKonfiguration = new SpecialOfferKonfiguration();
            GoldCashFormula = new GoldCashFormula();
        }

        /// <summary>
        /// Sets only the version and the client metadata. Every other property keeps its default
        /// null. Lookups that call FirstOrDefault on a list will throw on such an instance, while
        /// GetAllItems and GetClublevel cope with the nulls.
        /// </summary>
        public DataPackage(EvmefenVersion datapackageVersion, ClientMetadataKonfiguration clientMetadataKonfiguration)
        {
            DataPackageVersion = datapackageVersion;
            ClientMetadataKonfiguration = clientMetadataKonfiguration;
        }

        #region Konfiguration

        /// <summary>
        /// A structured version object. HasErrors does not check it, while it does require
        /// ClientMetadataKonfiguration.MinClientVersion to be set.
        /// </summary>
        [DataMember]
        public EvmefenVersion DataPackageVersion { get; set; }

        /// <summary>
        /// Older integer version field, still serialized so packages that carry it keep their
        /// shape. Nothing in this class reads it.
        /// </summary>
        [DataMember]
        [Obsolete("Deprecated with the version v0.7")]
        public int Version { get; set; }

        [DataMember]
        public ClubnameKonfiguration ClubnameKonfiguration { get; set; }

        [DataMember]
        public Trainingskonfiguration Trainingskonfiguration { get; set; }

        [DataMember]
        public Matchmaking Matchmaking { get; set; }

        [DataMember]
        public FussballspielerAvatarGenerierung FussballspielerAvatarGenerierung { get; set; }

        /// <summary>
        /// HasErrors requires exactly one entry for each value of Enums.Fussballspielerposition,
        /// with no position repeated.
        /// </summary>
        [DataMember]
        public List<FussballspielerGenerierung> FussballspielerGenerierung { get; set; }

        [DataMember]
        public TeamGenerierung TeamGenerierung { get; set; }

        [DataMember]
        public Spielberechnung Spielberechnung { get; set; }

        [DataMember]
        public Startressourcen Startressourcen { get; set; }

        [DataMember]
        public List<IngameShopKategorie> IngameShopKategorie { get; set; }

        [DataMember]
        public FameKonfiguration FameKonfiguration { get; set; }

        [DataMember]
        public BitteWartenConfiguration BitteWartenConfiguration { get; set; }

        [DataMember]
        public ClientMetadataKonfiguration ClientMetadataKonfiguration { get; set; }

        [DataMember]
        public List<GebaeudeFreischaltung> GebaeudeFreischaltung { get; set; }

        [DataMember]
        public List<Lootbox> Lootboxes { get; set; }

        [DataMember]
        public List<Itemliste> Itemlisten { get; set; }

        [DataMember]
        public List<FussballspielerTalent> FussballspielerTalente { get; set; }

        [DataMember]
        public List<FeatureGebaeude> FeatureGebaeude { get; set; }

        [DataMember]
        public List<TrainingsGebaeude> TrainingsGebaeude { get; set; }

        [DataMember]
        public List<LootboxGebaeude> LootboxGebaeude { get; set; }

        [DataMember]
        public List<ItemGebaeude> ItemGebaeude { get; set; }

        [DataMember]
        public List<DekoGebaeude> DekoGebaeude { get; set; }

        [DataMember]
        public List<LandschaftsGebaeude> LandschaftsGebaeude { get; set; }

        [DataMember]
        public TransfermarktGebaeude TransfermarktGebaeude { get; set; }

        [DataMember]
        public TransfermarktPreisKonfiguration TransfermarktPreisKonfiguration { get; set; }

        [DataMember]
        public MannschaftsquartierGebaeude MannschaftsquartierGebaeude { get; set; }

        [DataMember]
        public NachwuchsspielerKonfiguration NachwuchsspielerKonfiguration { get; set; }

        [DataMember]
        public Baumenu Baumenu { get; set; }

        [DataMember]
        public Vereinsgelaende Vereinsgelaende { get; set; }

        [DataMember]
        public MalusFussballspielerPositionen MalusFussballspielerPositionen { get; set; }

        /// <summary>
        /// The property name and the type name are spelled differently. The serialized member name
        /// follows the property, so renaming the property changes the data contract.
        /// </summary>
        [DataMember]
        public SpielsystemGewichtungskorrekturConfiguration SpielsystemGewichtunskorrekturen { get; set; }

        /// <summary>
        /// The offensive and defensive slot lists share the TaktikSlot type and are told apart only
        /// by which property holds them. HasErrors validates both lists with the same call.
        /// </summary>
        [DataMember]
        public List<TaktikSlot> TaktikSlotsOffensiv { get; set; }

        [DataMember]
        public List<TaktikSlot> TaktikSlotsDefensiv { get; set; }

        [DataMember]
        public LigaKonfiguration LigaKonfiguration { get; set; }

        [DataMember]
        public TutorialKonfiguration TutorialKonfiguration { get; set; }

        [DataMember]
        public WeltpokalKonfiguration WeltpokalKonfiguration { get; set; }

        [DataMember]
        public SpieleralterungKonfiguration SpieleralterungKonfiguration { get; set; }

        [DataMember]
        public SpecialOfferKonfiguration SpecialOfferKonfiguration { get; set; }

        #endregion

        #region Items

        [DataMember]
        public List<Forschungsdokument> Forschungsdokument { get; set; }

        [DataMember]
        public List<LootboxRef> LootboxRef { get; set; }

        [DataMember]
        public List<Motivationsbonus> Motivationsbonus { get; set; }

        [DataMember]
        public List<Spezialaktion> Spezialaktion { get; set; }

        [DataMember]
        public List<Spielerfaehigkeit> Spielerfaehigkeit { get; set; }

        [DataMember]
        public List<Spielsystem> Spielsystem { get; set; }

        [DataMember]
        public List<TaktikItemDefensiv> TaktikItemDefensiv { get; set; }

        [DataMember]
        public List<TaktikItemOffensiv> TaktikItemOffensiv { get; set; }

        [DataMember]
        public List<TrainingsItem> TrainingsItem { get; set; }

        [DataMember]
        public List<ZwischenItem> ZwischenItem { get; set; }


        /// <summary>
        /// HasErrors treats a null value here as an error, and the default constructor does not
        /// create one.
        /// </summary>
        [DataMember]
        public HoverIconKonfiguration HoverIconKonfiguration { get; set; }

        [DataMember]
        public GoldCashFormula GoldCashFormula { get; set; }

        #endregion

        #region Helper

        /// <summary>
        /// Builds a new flat list of the item kinds that share the Item base type. Each source list
        /// is skipped when null, so the result can be empty but is never null. Entries are cast,
        /// not copied, so changing an item in the result changes the package. Motivationsbonus and
        /// Forschungsdokument are not included here, although GetItem can resolve Motivationsbonus.
        /// </summary>
        public List<Item> GetAllItems()
        {
            var items = new List<Item>();
            if (Spielsystem != null)
                items.AddRange(Spielsystem.Cast<Item>().ToList());
            if (TrainingsItem != null)
                items.AddRange(TrainingsItem.Cast<Item>().ToList());
            if (ZwischenItem != null)
                items.AddRange(ZwischenItem.Cast<Item>().ToList());
            if (LootboxRef != null)
                items.AddRange(LootboxRef.Cast<Item>().ToList());
            if (Spielerfaehigkeit != null)
                items.AddRange(Spielerfaehigkeit.Cast<Item>().ToList());
            if (TaktikItemOffensiv != null)
                items.AddRange(TaktikItemOffensiv.Cast<Item>().ToList());
            if (TaktikItemDefensiv != null)
                items.AddRange(TaktikItemDefensiv.Cast<Item>().ToList());
            return items;
        }

        /// <summary>
        /// Searches only the list chosen by isOffensive. The same id in the other list is never
        /// found, and a missing id returns null. The cast gives both branches of the conditional
        /// the common type TaktikItemBase.
        /// </summary>
        public TaktikItemBase GetTaktikItem(bool isOffensive, long id)
        {
            return isOffensive ? TaktikItemOffensiv.FirstOrDefault(x => x.Id == id) : (TaktikItemBase)TaktikItemDefensiv.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Derives the building category from the unique id string and searches only the list for
        /// that category. An id whose category matches no case returns null.
        /// </summary>
        public Gebaeude GetGebaeude(string gebaeudeUniqueId)
        {
            switch (GebaeudeHelper.GetType(gebaeudeUniqueId))
            {
                case Enums.GebaeudeTyp.Landschaft:
                    return LandschaftsGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Training:
                    return TrainingsGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Lootbox:
                    return LootboxGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Item:
                    return ItemGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Feature:
                    return FeatureGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Deko:
                    return DekoGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeUniqueId);
                case Enums.GebaeudeTyp.Transfermarkt:
                    // There is a single Transfermarkt building, so it is returned without
                    // comparing its UniqueId to the requested id.
                    return TransfermarktGebaeude;
                default:
                    return null;
            }
        }

        /// <summary>
        /// With no fame configuration every club counts as level 1. Otherwise the level comes from
        /// the entry that GetFameConfigurationEntry selects for the given fame value.
        /// </summary>
        public int GetClublevel(int fame)
        {
            return FameKonfiguration == null ? ((1)) : FameKonfiguration.GetFameConfigurationEntry(fame).Clublevel;
        }

        /// <summary>
        /// Two-step lookup: first the talent with the given Stufe, then the upgrade entry whose Key
        /// equals the player strength. Example: for a strength of 7 the pair with Key 7 is chosen
        /// and its Value returned. An unknown Stufe gives null.
        /// </summary>
        public FussballspielerAufwertungEntry GetAufwertungEntry(Enums.FussballspielerTalentStufe talentStufe, int fussballspielerStaerke)
        {
            var talent = FussballspielerTalente.FirstOrDefault(x => x.Stufe == talentStufe);
            // If no pair has the key, FirstOrDefault yields the default pair, so the result
            // depends on the element type of FussballspielerAufwertung.
            return talent != null ? (talent.FussballspielerAufwertung.FirstOrDefault(x => x.Key == fussballspielerStaerke).Value) : (null);
        }

        /// <summary>
        /// Resolves in two hops. The numeric id is taken from the ref's unique id to find the
        /// LootboxRef. The ref's LootboxName is then matched against Lootbox.Name. A null id, an
        /// unknown ref or an unmatched name each give null.
        /// </summary>
        public Lootbox GetLootboxByLootboxRef(string lootboxRefUniqueId)
        {
            if (lootboxRefUniqueId == null)
                return null;

            // ItemHelper.GetId runs once for each element inside the predicate, because the lambda
            // calls it on every comparison.
            var lootboxRef = LootboxRef.FirstOrDefault(x => x.Id == ItemHelper.GetId(lootboxRefUniqueId));
            return lootboxRef == null ? null : Lootboxes.FirstOrDefault(x => x.Name == lootboxRef.LootboxName);
        }

        /// <summary>
        /// Overload for callers that already hold the ref. It goes through its UniqueId, so the ref
        /// is searched again in LootboxRef. A ref object that is not in that list therefore
        /// resolves to null.
        /// </summary>
        public Lootbox GetLootboxByLootboxRef(LootboxRef lootboxRef)
        {
            if (lootboxRef == null)
                return null;

            return GetLootboxByLootboxRef(lootboxRef.UniqueId);
        }

        /// <summary>
        /// Matches on the exact name, with case-sensitive string equality. The first match wins if
        /// names repeat.
        /// </summary>
        public Lootbox GetLootboxByLootboxName(string lootboxName)
        {
            return Lootboxes.FirstOrDefault(x => x.Name == lootboxName);
        }

        #endregion

        #region Errorhandling

        /// <summary>
        /// Fixed German messages returned by HasErrors. The two that contain placeholders are
        /// filled with string.Format.
        /// </summary>
        private const string ErrorAvatargenerierung = "Es muss eine Fussballspieler Avatar Generierung konfiguriert sein.";
        private const string ErrorSpielberechnung = "Es muss eine Spielberechnung konfiguriert sein.";
        private const string ErrorTeamGenerierung = "Es muss eine Team Generierung konfiguriert sein.";
        private const string ErrorFussballspielerGenerierung = "FussballspielerGenerierung ist null.";
        private const string ErrorFussballspielerGenerierungPosition = "FussballspielerGenerierung hat {0} Positionen es muessen aber {1} Positionen sein";
        private const string ErrorFussballspielerGeniererungPositionMultiple = "FussballspielerGenerierung hat die Position {0} mehrmals.";
        private const string ErrorNoClientVersion = "Clientversion ist nicht angegeben.";

        /// <summary>
        /// Runs the checks in a fixed order and returns the first non-empty message, or
        /// string.Empty when all pass. The null check comes first because the later checks
        /// dereference items and currencies. Duplicate ids are checked before the per-item checks,
        /// so id-based lookups inside them are not ambiguous. All checks receive the same
        /// DatapackageErrorHandling instance, except those for SpecialOfferKonfiguration and
        /// HoverIconKonfiguration, which receive this package directly.
        /// </summary>
        public string HasErrors()
        {
            var error = string.Empty;
            // Built once and shared by every check below, so each section validates against the
            // same snapshot of AllItems and the same DataPackage reference.
            var datapackageErrorHandling = new DatapackageErrorHandling(this);

            error = SaveCheckNull(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            // Unlike the other checks, this one collects every duplicate before reporting, so a
            // single message lists them all.
            var doubleIds = SaveCheckDoubleIds(datapackageErrorHandling);
            if (doubleIds.Count > 0)
            {
                return ShowErrorDoubleId(doubleIds);
            }

            // Runs before the per-item HasError calls, so a LootboxRef with an empty or unknown
            // lootbox name is reported with the dedicated message.
            error = HasLootboxErrors(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            // Every name in every entry of every Itemliste must equal the UniqueId of some item in
            // AllItems. Example: if an entry lists "X_5" and no item has that UniqueId, the
            // message names the list and "X_5".
            foreach (var itemliste in datapackageErrorHandling.DataPackage.Itemlisten)
            {
                foreach (var itemlisteEntry in itemliste.Items)
                {
                    // Entries without item names are skipped. The loop below would do nothing for
                    // them anyway.
                    if (itemlisteEntry.Items.Count > 0)
                    {
                        foreach (var itemName in itemlisteEntry.Items)
                        {
                            // All() on an empty AllItems returns true, so with no items every
                            // referenced name is reported as missing.
                            if (datapackageErrorHandling.AllItems.All(x => x.UniqueId != itemName))
                            {
                                return string.Format("ItemListe '{0}' referenziert ein Item '{1}', welches nicht existiert.",
                                    itemliste.Name, itemName);
                            }
                        }
                    }
                }
            }

            // The per-item error is wrapped with the item's UniqueId on its own line, so the
            // message says which item failed.
            foreach (var item in datapackageErrorHandling.AllItems)
            {
                error = item.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return string.Format("The following Item has an error: \r\n{0}\r\n{1}",
                        item.UniqueId, error);
            }

            error = HasFussballspielerTalenteKonfiguration(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            // This section is dereferenced without a null check, so a null
            // SpielsystemGewichtunskorrekturen throws here, before the null check further below is
            // reached.
            error = IsSpielsystemGewichtungskorrekturInvalid(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            // Must precede the HasError call on the same object a few lines down.
            if (FussballspielerAvatarGenerierung == null)
                return ErrorAvatargenerierung;

            error = TutorialKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            error = FussballspielerAvatarGenerierung.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (TeamGenerierung == null)
                return ErrorTeamGenerierung;

            error = TeamGenerierung.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (Spielberechnung == null)
                return ErrorSpielberechnung;

            error = Spielberechnung.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (FussballspielerGenerierung == null)
                return ErrorFussballspielerGenerierung;

            // The expected count is the number of values of Enums.Fussballspielerposition.
            // Example: if the enum had 4 values, a list of 3 or 5 entries fails with "hat 3
            // Positionen es muessen aber 4 Positionen sein".
            var kaderLimit = Enum.GetValues(typeof(Enums.Fussballspielerposition)).Length;
            if (FussballspielerGenerierung.Count != kaderLimit)
                return string.Format(ErrorFussballspielerGenerierungPosition, FussballspielerGenerierung.Count, kaderLimit);

            // Each entry is first validated on its own, then its Position is compared with the
            // positions seen so far. Together with the count check above, this gives one entry for
            // each position.
            var knownPositions = new List<Enums.Fussballspielerposition>();
            foreach (var fussballspielerGenerierung in FussballspielerGenerierung)
            {
                var error2 = fussballspielerGenerierung.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error2))
                    return error2;

                // The error names the first position found a second time. Later repeats are not
                // reported.
                if (knownPositions.Contains(fussballspielerGenerierung.Position))
                    return string.Format(ErrorFussballspielerGeniererungPositionMultiple, fussballspielerGenerierung.Position);

                knownPositions.Add(fussballspielerGenerierung.Position);
            }

            // Passes only when the metadata exists and its minimum client version reports IsSet.
            if (ClientMetadataKonfiguration == null || !ClientMetadataKonfiguration.MinClientVersion.IsSet())
                return ErrorNoClientVersion;

            // Lootboxes, then item lists, each entry through its own HasError. The first failure
            // returns its message unchanged, with no prefix.
            foreach (var lootbox in Lootboxes)
            {
                error = lootbox.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            foreach (var itemliste in Itemlisten)
            {
                error = itemliste.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            foreach (var lootbox in Lootboxes)
            {
                var error2 = lootbox.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error2))
                    return error2;
            }

            // Unlike the configuration check above, this only compares Stufe values between
            // talents.
            var talenteErrorhandling = HasSpielertalenteErrors();
            if (!string.IsNullOrEmpty(talenteErrorhandling))
                return talenteErrorhandling;

            // The building lists are validated one category at a time, in the order Feature,
            // Training, Lootbox, Item, Deko, Landschaft. Each list must be non-null, or the
            // foreach throws.
            foreach (var featureGebaeude in FeatureGebaeude)
            {
                error = featureGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var trainingsGebaeude in TrainingsGebaeude)
            {
                error = trainingsGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var lootboxGebaeude in LootboxGebaeude)
            {
                error = lootboxGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var itemGebaeude in ItemGebaeude)
            {
                error = itemGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var dekoGebaeude in DekoGebaeude)
            {
                error = dekoGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var landschaftsGebaeude in LandschaftsGebaeude)
            {
                error = landschaftsGebaeude.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            // The single-object sections from here on are null-checked before their HasError call
            // and return a fixed message when missing.
            if (TransfermarktGebaeude == null)
                return "Transfermarktgebaeude ist null.";
            error = TransfermarktGebaeude.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (TransfermarktPreisKonfiguration == null)
                return "TransfermarktVerkaufKonfiguration ist null";
            error = TransfermarktPreisKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (MannschaftsquartierGebaeude == null)
                return "MannschaftsquertierGebaeude ist null";
            error = MannschaftsquartierGebaeude.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (NachwuchsspielerKonfiguration == null)
                return "Nachwuchsspielerkonfiguration ist null.";
            error = NachwuchsspielerKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;
            if (Baumenu == null)
                return "Baumenu ist null.";
            error = Baumenu.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (Vereinsgelaende == null)
                return "Vereinsgelaende ist null.";
            error = Vereinsgelaende.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (Startressourcen == null)
                return "Startressourcen ist null.";
            error = Startressourcen.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            foreach (var zwischenItem in ZwischenItem)
            {
                error = zwischenItem.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            if (MalusFussballspielerPositionen == null)
                return "MalusFussballspielerPositionen is null.";
            error = MalusFussballspielerPositionen.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (SpielsystemGewichtunskorrekturen == null)
                return "Spielsystemgewichtungskorrekturen is null";
            // Unlike the other sections, this one validates without the shared
            // DatapackageErrorHandling.
            error = SpielsystemGewichtunskorrekturen.HasErrors();
            if (!string.IsNullOrEmpty(error))
                return error;

            foreach (var taktikItem in TaktikItemOffensiv)
            {
                error = taktikItem.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var taktikItem in TaktikItemDefensiv)
            {
                error = taktikItem.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var taktikSlot in TaktikSlotsOffensiv)
            {
                error = taktikSlot.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            foreach (var taktikSlot in TaktikSlotsDefensiv)
            {
                error = taktikSlot.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            // LigaKonfiguration, WeltpokalKonfiguration and GoldCashFormula are called without a
            // null check, so they must be set before HasErrors runs.
            error = LigaKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            error = WeltpokalKonfiguration.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (SpecialOfferKonfiguration == null)
                return "SpecialofferKonfiguration is null!";

            // This and HoverIconKonfiguration receive the package itself rather than the shared
            // wrapper.
            error = SpecialOfferKonfiguration.HasError(this);
            if (!string.IsNullOrEmpty(error))
                return error;

            if (HoverIconKonfiguration == null)
                return "HoverIconKonfiguration is null!";

            error = HoverIconKonfiguration.HasError(this);
            if (!string.IsNullOrEmpty(error))
                return error;

            error = GoldCashFormula.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;

            // Reached only when every check above returned an empty message.
            return string.Empty;
        }

        /// <summary>
        /// Dispatches on the item type encoded in the unique id and then matches the numeric id
        /// within that one list. An id of the right type that exists only in another list is not
        /// found. Unsupported types return null.
        /// </summary>
        public Item GetItem(string uniqueId)
        {
            // Both the id and the type come from the same string, so the string alone identifies
            // the item. Two items in different lists may share a numeric id.
            var id = ItemHelper.GetId(uniqueId);

            var type = ItemHelper.GetItemType(uniqueId);
            switch (type)
            {
                case Enums.EntityType.TrainingsItem:
                    return TrainingsItem.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.Spielsystem:
                    return Spielsystem.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.Motivationsbonus:
                    return Motivationsbonus.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.ZwischenItem:
                    return ZwischenItem.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.LootboxRef:
                    return LootboxRef.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.Spielerfaehigkeit:
                    return Spielerfaehigkeit.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.TaktikItemOffensiv:
                    return TaktikItemOffensiv.FirstOrDefault(x => x.Id == id);
                case Enums.EntityType.TaktikItemDefensiv:
                    return TaktikItemDefensiv.FirstOrDefault(x => x.Id == id);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Quadratic scan that counts how many talents share each Stufe. The first talent whose
        /// Stufe occurs more than once produces the message. Example: Stufen [A, B, A] fails on the
        /// first A.
        /// </summary>
        private string HasSpielertalenteErrors()
        {
            foreach (var talent in FussballspielerTalente)
            {
                if (FussballspielerTalente.Count(x => x.Stufe == talent.Stufe) > 1)
                    return string.Format("The Id: {0} exists muliple times in FussballspielerTalente.", talent.Stufe);
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds repeated UniqueIds by sorting and comparing neighbours, so equal ids end up
        /// adjacent. Ids starting with "IngameShopContainer_" are left out and may repeat. An id
        /// seen n times is added n-1 times. Example: ["A_1","A_1","A_1","B_2"] yields
        /// ["A_1","A_1"].
        /// </summary>
        private List<string> SaveCheckDoubleIds(DatapackageErrorHandling datapackageErrorHandling)
        {
            var sortedItems = datapackageErrorHandling.AllItems
                .Where(x => !x.UniqueId.StartsWith("IngameShopContainer_"))
                .Select(x => x.UniqueId)
                .OrderBy(x => x).ToList();

            var doubleIds = new List<string>();
            // Starting at 1 lets each element be compared with the one before it. Lists of zero or
            // one element produce no duplicates.
            for (int i = 1; i < sortedItems.Count; i++)
            {
                if (sortedItems[i - 1] == sortedItems[i])
                {
                    doubleIds.Add(sortedItems[i]);
                }
            }

            return doubleIds;
        }

        /// <summary>
        /// Formats each duplicate id on its own line. When the id contains an underscore, the first
        /// two underscore-separated parts are shown as "part0: part1". Example: "Spielsystem_12"
        /// becomes "Spielsystem: 12", while "A_B_C" shows only "A: B".
        /// </summary>
        private string ShowErrorDoubleId(List<string> doubleIds)
        {
            string errorText = string.Empty;
            foreach (var doubleId in doubleIds)
            {
                var splittedDoubleId = doubleId.Split('_');
                if (splittedDoubleId.Length > 1)
                {
                    errorText += string.Format("\r\n{0}: {1}", splittedDoubleId[0], splittedDoubleId[1]);
                }
                else
                {
                    errorText += string.Format("\r\n{0}", splittedDoubleId[0]);
                }
            }
            return string.Format("The following Ids are duplicated: \r\n{0}", errorText);
        }

        /// <summary>
        /// Runs first in HasErrors, so the later checks can dereference every item and currency
        /// entry without guarding.
        /// </summary>
        private string SaveCheckNull(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (datapackageErrorHandling.AllItems.Any(x => x == null))
                return "Es darf kein Item oder Eintrag null sein.";

            foreach (var itemliste in Itemlisten)
            {
                // Itemlisten itself and each list's Currencies are assumed non-null. Only null
                // entries inside Currencies are reported, and the list name helps locate them.
                if (itemliste.Currencies.Any(x => x == null))
                    return string.Format("ItemListe {0} hat ein Currencies Eintrag der Null ist", itemliste.Name);
            }
            return string.Empty;
        }

        /// <summary>
        /// Each LootboxRef must carry a non-empty LootboxName, and that name must match a
        /// Lootbox.Name exactly. The two cases produce different messages so the cause is clear.
        /// </summary>
        private string HasLootboxErrors(DatapackageErrorHandling datapackageErrorHandling)
        {
            foreach (var lootboxRef in datapackageErrorHandling.AllItems.Where(x => x is LootboxRef).Cast<LootboxRef>())
            {
                if (string.IsNullOrEmpty(lootboxRef.LootboxName))
                {
                    return string.Format("The following Item has an error: \r\n{0}\r\n{1}", lootboxRef.UniqueId,
                        "Die LootboxRef muss auf eine valide Lootbox verlinken.");
                }
                // Same name match as GetLootboxByLootboxName, so a ref that passes here also
                // resolves through GetLootboxByLootboxRef by name.
                var lootbox = Lootboxes.FirstOrDefault(x => x.Name == lootboxRef.LootboxName);
                if (lootbox == null)
                {
                    return string.Format("The following Item has an error: \r\n{0}\r\n{1}", lootboxRef.UniqueId, string.Format("Die LootboxRef muss auf eine valide Lootbox verlinken. Sie verlinkt zur Zeit auf '{0}' und diese Lootbox gibt es nicht.", lootboxRef.LootboxName));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates each talent's own configuration and prefixes the message with its Stufe.
        /// Example: a failing talent reports "FussballspielerTalent &lt;Stufe&gt; contains an
        /// error: &lt;message&gt;".
        /// </summary>
        private string HasFussballspielerTalenteKonfiguration(DatapackageErrorHandling datapackageErrorHandling)
        {
            foreach (var talente in datapackageErrorHandling.DataPackage.FussballspielerTalente)
            {
                var error = talente.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                {
                    return string.Format("FussballspielerTalent {0} contains an error: {1}", talente.Stufe, error);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Requires at least one correction entry for each name in Enums.Fussballspielerposition.
        /// Extra entries are allowed, and which positions the entries cover is not checked here.
        /// </summary>
        private string IsSpielsystemGewichtungskorrekturInvalid(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Compares counts only. Example: with 4 position names, 4 or more entries pass and 3
            // fail.
            if (datapackageErrorHandling.DataPackage.SpielsystemGewichtunskorrekturen.SpielsystemGewichtunskorrekturEntries.Count <
                Enum.GetNames(typeof(Enums.Fussballspielerposition)).Length)
            {
                return "There are SpielsystemGewichtungskorrektur entries missing";
            }

            return string.Empty;
        }

        #endregion
    }
}

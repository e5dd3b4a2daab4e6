/*
 * Serves the game's configuration data, a DataPackage, from one static cache shared by every
 * subclass and instance. Get and Refresh fill that cache by queueing a GetDataPackageCommand on
 * the command pipeline resolved from IoC. The command delivers JSON, which Json.NET deserializes
 * before the package reaches the caller's callback. All the synchronous lookups read Cache.Data
 * directly and never load it themselves, so Get, Refresh, SetCache or a loading GetCache must have
 * run first. Subclasses decide only how GetCache and SetCache back the cache.
 */
namespace Evmefen.Prilaza.Domain.Repositories
{
	using Platform;
	using  Shared.Entities;
	using  Shared.Entities.Items;
	using  Repositories.Contracts;
	using  Network.Commands;
	using  Shared.Enums;
	using Framework.Commands;
	using Shared.Command;
	
	using System.Collections.Generic;
	
	using Shared.InversionOfControl;
	using System;
	using Shared;
	using System.Linq;
	using Framework.Platform;
	using Newtonsoft.Json;
	using Evmefen.Shared;
	using UnityEngine;
	/// <summary>
	/// Dieses Repository wird gebraucht um die Daten aus dem Datapackage abzurufen
	/// Es muss eine <see cref="Cache"/> hier vorgehalten werden, die in Debug Mode in Memory gehalten wird
	/// und auf den Releasebuilds in den Playerprefs. Dazu werden keine Commands gebraucht, sondern die Methoden
	/// aus <see cref="IPritatorPlayerPrefs"/> um auf den Playerprefs Serialisierungsweise zuzugreifen
	/// </summary>
	public abstract class DataPackageBaseRepository : IDataPackageRepository
	{
		/// <summary>
		/// Static, so the Debug and Release repositories and every instance read and write the same
		/// DataPackage.
		/// </summary>
		protected static readonly Cache<DataPackage> Cache = new Cache<DataPackage>();

		/// <summary>
		/// Subclasses implement these to choose where the package is kept besides memory; none of
		/// the lookups below call them.
		/// </summary>
		public abstract DataPackage GetCache();
		public abstract void SetCache(DataPackage datapackage);
		
		public ICommandPipeline CommandPipeline
		{
			// Resolved from IoC on every access rather than stored.
			get { return IoC.Get<ICommandPipeline>(); }
		}

		public void Get(Action<DataPackage> callback)
		{
			
				// A cached package still goes through the pipeline as an ActionCommand, so the
				// callback runs when the pipeline executes that command, the same way as when the
				// package is fetched.
				if (Cache.Data != null)
				{
					CommandPipeline.Add(new ActionCommand(() =>
					               {
						               callback(Cache.Data);
					               }));
					return;
				}
				
				// Cache miss: the command hands over the package as serialized JSON, which is
				// deserialized, stored in the static cache and then passed to the callback. The
				// cache is written directly, not through SetCache.
				var getDataPackageCommand = new GetDataPackageCommand(datapackageSerialized =>
				{
					DataPackage datapackage = JsonConvert.DeserializeObject<DataPackage>(datapackageSerialized);
					Cache.Data = datapackage;
					callback(datapackage);
				});
				CommandPipeline.Add(getDataPackageCommand);
		}

		public int GetSecondsTillNewSeasonStarts()
		{
			// Convert.ToInt32 rounds the TimeSpan's total seconds to the nearest integer, ties to
			// even: 90.5 gives 90 and 91.5 gives 92. Values beyond the int range throw
			// OverflowException.
			return (Convert.ToInt32(Cache.Data.Matchmaking.SeasonUpdateTime.ToTimeSpan().TotalSeconds));
		}

		public void Refresh(Action<DataPackage> callback)
		{
			// Unlike Get, this always fetches: the cache is invalidated first, then replaced with
			// the newly deserialized package when the command delivers it.
			Cache.InvalidateCache();
			var getDataPackageCommand = new GetDataPackageCommand(datapackageSerialized =>
				{
					DataPackage datapackage = JsonConvert.DeserializeObject<DataPackage>(datapackageSerialized);
					Cache.Data = datapackage;
					callback(datapackage);
				});
			CommandPipeline.Add(getDataPackageCommand);
		}

		public Item GetItem(string uniqueId)
		{
			// The unique id encodes both the entity type and the numeric id. ItemHelper splits
			// them, and the type picks which list is searched. A lookup returns null when the id
			// is not in the package, and any type not listed here throws NotSupportedException.
			switch (ItemHelper.GetItemType(uniqueId))
			{
				case EntityType.Trainingsitem:
					return GetTrainingsItem(ItemHelper.GetId(uniqueId));
				case EntityType.Spielsystem:
					return GetSpielsystem(ItemHelper.GetId(uniqueId));
				case EntityType.Spezialaktion:
					return GetSpezialaktion(ItemHelper.GetId(uniqueId));
				case EntityType.Forschungsdokument:
					return GetForschungsdokument(ItemHelper.GetId(uniqueId));
				case EntityType.LootboxRef:
					return GetLootboxRef(ItemHelper.GetId(uniqueId));
				// LootboxVisible ids are resolved in the ZwischenItem list.
				case EntityType.LootboxVisible:
					return GetZwischenItem(ItemHelper.GetId(uniqueId));
				case EntityType.TaktikItemDefensiv:
					return GetDefensivTaktikItem(ItemHelper.GetId(uniqueId));
				case EntityType.TaktikItemOffensiv:
					return GetOffensivTaktikItem(ItemHelper.GetId(uniqueId));
				default:
					throw new NotSupportedException(String.Format("Itemtype {0} is not supported", ItemHelper.GetItemType(uniqueId)));
			}
		}

		/// <summary>
		/// FirstOrDefault returns null when no item has the id, and the first match wins if ids
		/// repeat; the same holds for the other id lookups below.
		/// </summary>
		public Item GetOffensivTaktikItem(long id)
		{
			return Cache.Data.TaktikItemOffensiv.FirstOrDefault(x => x.Id == id);
		}
		
		public Item GetDefensivTaktikItem(long id)
		{
			return Cache.Data.TaktikItemDefensiv.FirstOrDefault(x => x.Id == id);
		}
		/// <summary>
		/// The GetAll methods return the cached lists themselves, not copies, so changing a
		/// returned list changes the package every other caller sees.
		/// </summary>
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
		/// Matches on the full UniqueId string, unlike the overload above, which matches the
		/// numeric Id.
		/// </summary>
		public LootboxRef GetLootboxRef(string uniqueId)
		{
			return Cache.Data.LootboxRef.FirstOrDefault(x => x.UniqueId == uniqueId);
		}

		/// <summary>
		/// Delegates to the package's own lookup, whereas GetLootboxByRef below resolves the ref
		/// through the LootboxRef list.
		/// </summary>
		public Lootbox GetLootboxByLootboxRef(string lootboxref)
		{
			return Cache.Data.GetLootboxByLootboxRef(lootboxref);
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

		public List<Gebaeude> GetAllGebaeude()
		{
			// Builds a fresh list on each call, concatenated in a fixed order: lootbox, training,
			// item, deco, then feature buildings. The building objects in it are the cached ones.
			var allBuildings = new List<Gebaeude>();
			allBuildings.AddRange(Cache.Data.LootboxGebaeude.Cast<Gebaeude>());
			allBuildings.AddRange(Cache.Data.TrainingsGebaeude.Cast<Gebaeude>());
			allBuildings.AddRange(Cache.Data.ItemGebaeude.Cast<Gebaeude>());
			allBuildings.AddRange(Cache.Data.DekoGebaeude.Cast<Gebaeude>());
			allBuildings.AddRange(Cache.Data.FeatureGebaeude.Cast<Gebaeude>());
			return allBuildings;
		}

		public IList<Forschungsdokument> GetAllForschungsdokumente()
		{
			return Cache.Data.Forschungsdokument;
		}

		public IList<Lootbox> GetLootboxes()
		{
			return Cache.Data.Lootboxes;
		}

		public Lootbox GetLootbox(string lootboxName)
        {
            // string.Equals is ordinal and case-sensitive, so the name must match exactly.
            return Cache.Data.Lootboxes.FirstOrDefault(x => x.Name.Equals(lootboxName));
        }

        public Lootbox GetLootboxByRef(string lootboxRef)
        {
            // Works in two steps: the numeric id parsed from the ref finds the LootboxRef, and its
            // LootboxName then finds the Lootbox by name. The result is null if either step finds
            // nothing.
            LootboxRef lootboxRefWithId = Cache.Data.LootboxRef.FirstOrDefault(x => x.Id == ItemHelper.GetId(lootboxRef));
            return lootboxRefWithId == null ? null : GetLootbox(lootboxRefWithId.LootboxName);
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

		public Raritaetsstufe GetRaritaetsstufe(string uniqueId)
		{
			// Only these three types carry a rarity here, and every other type throws. The id must
			// exist in the package, because the lookup result is dereferenced directly.
			switch (ItemHelper.GetItemType(uniqueId))
			{
				case EntityType.Trainingsitem:
					return GetTrainingsItem(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
				case EntityType.Spielsystem:
					return GetSpielsystem(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
				case EntityType.Spezialaktion:
					return GetSpezialaktion(ItemHelper.GetId(uniqueId)).Raritaetsstufe;
				default:
					throw new NotSupportedException(String.Format("Itemtype {0} is not supported", ItemHelper.GetItemType(uniqueId)));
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

		public ClientMetadataKonfiguration GetClientMetadataKonfiguration()
		{
			// When the package has no client metadata, a warning is logged and a new object with
			// an empty ClientVersion is returned. It is not stored, so every call logs again and
			// gets a fresh instance.
			if (Cache.Data.ClientMetadataKonfiguration == null)
			{
				Debug.LogWarning("Missing ClientMetdaKonfiguration!");
				
				var c = new ClientMetadataKonfiguration();
				c.ClientVersion = string.Empty;
				return c;
			}
			return Cache.Data.ClientMetadataKonfiguration;	
		}

		public FameKonfiguration GetFameKonfiguration()
		{
			return Cache.Data.FameKonfiguration;	
		}

		public int GetMaxXp(FussballspielerTalentStufe stufe, int spielerstaerke)
		{
			// Looks up the talent tier first, then that tier's upgrade table keyed by player
			// strength. A missing tier logs an error and yields 0. A strength absent from the
			// table yields 0 without logging: a strength of 7 with no key 7 returns 0 rather than
			// throwing.
			var fussballspielerTalent = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
			if (fussballspielerTalent == null)
			{
				Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
				return 0;
			}
			if (!fussballspielerTalent.FussballspielerAufwertung.ContainsKey(spielerstaerke))
			{
				return 0;
			}
			return fussballspielerTalent.FussballspielerAufwertung[spielerstaerke].BenoetigteErfahrungspunkte;
		}

		public int GetMaxTp(FussballspielerTalentStufe stufe, int spielerstaerke)
		{
			// Same lookup as GetMaxXp, but returns the required training points.
			var fussballspielerTalent = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
			if (fussballspielerTalent == null)
			{
				Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
				return 0;
			}
			if (!fussballspielerTalent.FussballspielerAufwertung.ContainsKey(spielerstaerke))
			{
				return 0;
			}
			return fussballspielerTalent.FussballspielerAufwertung[spielerstaerke].BenoetigteTrainingspunkte;
		}

		public float GetTrainingBoostMultiplier()
		{			
			return Cache.Data.Trainingskonfiguration.BeschleunigungMultiplikator;
		}

		public List<TrainingsItem> GetTrainingsItems()
		{
			return Cache.Data.TrainingsItem;
		}

		public ZwischenItem GetZwischenItem(long id)
		{
			return Cache.Data.ZwischenItem.FirstOrDefault(x => x.Id == id);
		}

		public FussballspielerAufwertungEntry GetFussballspielerAufwertungEntry(FussballspielerTalentStufe stufe, int spielerstaerke)
		{
			// Same two-step lookup, returning null instead of 0 when the tier or the strength is
			// missing.
			var fussballspielerTalent = Cache.Data.FussballspielerTalente.FirstOrDefault(x => x.Stufe == stufe);
			if (fussballspielerTalent == null)
			{
				Debug.LogError("Missing talentstufe in Datakackage: " + stufe);
				return null;
			}
			if (!fussballspielerTalent.FussballspielerAufwertung.ContainsKey(spielerstaerke))
			{
				return null;
			}
			return fussballspielerTalent.FussballspielerAufwertung[spielerstaerke];
		}

		public TrainingsItem GetTrainingsItemForSpielerfaehigkeit(string uniqueId)
		{
			// Scans the training items in package order and returns the first whose
			// Spielerfaehigkeit collection contains the unique id, or null if none does.
			foreach (var trainingsItem in GetTrainingsItems())
			{
				if (trainingsItem.Spielerfaehigkeit.Contains(uniqueId))
				{
					return trainingsItem;
				}
			}
			return null;
		}

		public int GetFrischeKostenProSpiel()
		{
			return Cache.Data.Spielberechnung.FrischeKostenProSpiel;
		}

		public int GetXpProGewonnenesSpiel()
		{
			return Cache.Data.Spielberechnung.XpProSpiel;
		}

		public int GetZuschauereinnahmen()
		{
			return Cache.Data.Spielberechnung.EuroProSpiel;
		}
		
		public Baumenu GetBauMenu()
		{
			return Cache.Data.Baumenu;
		}
		
		public MalusFussballspielerPositionen GetMalusFussballspielerPositionen()
		{
			return Cache.Data.MalusFussballspielerPositionen;
		}

		public Dictionary<Fussballspielerposition, int> GetSpielsystemGewichtugskorrektur()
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
		public Evmefen.Shared.Entities.Ligasystem.LigaKonfiguration GetLigaKonfiguration()
		{
			return Cache.Data.LigaKonfiguration;	
		}
		
		public Evmefen.Shared.Entities.Tutorial.TutorialKonfiguration GetTutorialKonfiguration()
		{
			return Cache.Data.TutorialKonfiguration;	
		}
	
		public int GetClublevel(int fame)
		{
			// The mapping from fame to club level is done by the package itself.
			return Cache.Data.GetClublevel(fame);	
		}
	}
}

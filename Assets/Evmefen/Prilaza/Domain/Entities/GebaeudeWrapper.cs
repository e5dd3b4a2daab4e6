/*
 * Wraps a building definition together with one instance id and a dictionary of building
 * instances. Every state query looks the instance up in that dictionary again, so level,
 * construction state and prerequisites reflect its contents at call time. Only
 * PreviousGebaeudeLevel is fixed, at construction. All upgrade queries go through
 * GetAufwertungRequirement, which picks the building's stage entry by the current level, so cost,
 * duration, reward and prerequisites always describe the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class GebaeudeWrapper : EntityWrapper<Gebaeude>
	{
		/// <summary>
		/// The passed dictionary itself is kept, not a copy, so later changes to it show up here.
		/// It is also scanned for building prerequisites.
		/// </summary>
		private readonly Dictionary<Int64, GebaeudeInstance> gebaeudeInstances;
		private readonly List<Gebaeude> allGebaeude;
		private readonly Int32 clublevel;

		public GebaeudeWrapper(Gebaeude gebaeude, Int64 gebaeudeInstanceId, Dictionary<Int64, GebaeudeInstance> gebaeudeInstances, Int32 coins, Int32 gems, List<Gebaeude> allGebaeude, Int32 clublevel, Boolean isBuildingMaxedOut)
		{
			this.Entity = gebaeude;
			this.GebaeudeInstanceId = gebaeudeInstanceId;
			this.gebaeudeInstances = gebaeudeInstances;
			this.allGebaeude = allGebaeude;
			this.clublevel = clublevel;
			this.IsBuildingMaxLevel = isBuildingMaxedOut;
			// This must come after the instance id and dictionary are assigned, because it reads
			// the current instance. It throws KeyNotFoundException if the id is missing.
			this.PreviousGebaeudeLevel = this.CurrentGebaeudeLevel;
		}

		public Int64 GebaeudeInstanceId{ private set; get; }

		/// <summary>
		/// Read by GeneralGebaeudeState to add the Upgradable flag.
		/// </summary>
		public Boolean CanAufwerten{ set; get; }

		public Boolean IsBuildingMaxLevel{ private set; get; }

		/// <summary>
		/// Die Gebäudestufe, die das Gebäude hatte, als der Wrapper erstellt wurde
		/// </summary>
		public Int32 PreviousGebaeudeLevel{ private set; get; }

		public String UniqueId
		{
			get
			{
				return this.Entity.UniqueId;
			}
		}

		public Int32 CurrentGebaeudeLevel
		{
			get
			{
				// Throws KeyNotFoundException when the instance id is not in the dictionary.
				return this.GetCurrentGebaeudeInstance().GebaeudeStufe;
			}
		}

		public Boolean IsGebaeudeUnderConstruction
		{
			get
			{
				// A site counts as under construction only while time remains. Once the time
				// reaches zero it is claimable instead, so the two states never hold together.
				return this.GetCurrentGebaeudeInstance().IsBaustelle && this.GetRemainingBauzeit().TotalSeconds > 0;
			}
		}

		public Boolean IsBuildedButNotClaimed
		{
			get
			{
				return this.IsBaustelleClaimable();
			}
		}

		public GeneralGebaeudeState GeneralGebaeudeState
		{
			get
			{
				// The checks run in priority order: construction, then claimable, then level 0
				// (Renovierbar), then built.
				if (this.IsGebaeudeUnderConstruction)
				{
					return GeneralGebaeudeState.OnBuilding;
				}

				if (this.IsBaustelleClaimable())
				{
					return GeneralGebaeudeState.BuildingCompleteClaimable;
				}

				if (!this.IsFreigeschaltet())
				{
					return GeneralGebaeudeState.Renovierbar;
				}

				// Example: level 2, not a construction site and CanAufwerten true give Builded |
				// Upgradable.
				return this.CanAufwerten ? GeneralGebaeudeState.Builded | GeneralGebaeudeState.Upgradable : GeneralGebaeudeState.Builded;
			}
		}

		public GebaeudeInstance GetCurrentGebaeudeInstance()
		{
			return this.gebaeudeInstances[this.GebaeudeInstanceId];
		}

		/// <summary>
		/// Ein Gebäude der Stufe 0 muss erst renoviert (freigeschaltet) werden
		/// </summary>
		/// <returns>Boolean</returns>
		public Boolean IsFreigeschaltet()
		{
			return this.CurrentGebaeudeLevel > 0;
		}

		/// <summary>
		/// Gibt die verbleibende Bauzeit der Baustelle zurück
		/// </summary>
		/// <returns>TimeSpan</returns>
		public TimeSpan GetRemainingBauzeit()
		{
			GebaeudeInstance instance = this.GetCurrentGebaeudeInstance();

			// Without a Bauzeit there is no remaining time, so such a construction site is
			// claimable at once.
			if (this.Entity.Bauzeit == null)
			{
				return TimeSpan.Zero;
			}

			// Start plus duration minus now, compared with UtcNow, so StartBauzeit is expected in
			// UTC. Start 10:00, duration 2 h, now 11:30 gives 30 minutes; after the end the value
			// is negative.
			return instance.StartBauzeit + this.Entity.Bauzeit.ToTimeSpan() - DateTime.UtcNow;
		}

		/// <summary>
		/// Die Baustelle ist fertig gebaut, aber noch nicht abgeholt
		/// </summary>
		/// <returns>Boolean</returns>
		public Boolean IsBaustelleClaimable()
		{
			return this.GetCurrentGebaeudeInstance().IsBaustelle && this.GetRemainingBauzeit().TotalSeconds <= 0;
		}

		/// <summary>
		/// Gibt die Aufwertung auf die nächste Stufe zurück (ohne Kosten, wenn die letzte Stufe erreicht ist)
		/// </summary>
		/// <returns>GebaeudeAufwertungEntry</returns>
		public GebaeudeAufwertungEntry GetAufwertungRequirement()
		{
			Int32 level = this.CurrentGebaeudeLevel;

			// The entry at index n describes the upgrade from level n. At or past the last stage,
			// a blank entry is returned with empty KostenItems and default values elsewhere, so
			// its resource cost is null and its Bauzeit gives zero.
			if (level >= this.Entity.GebaeudeStufen.Count)
			{
				return new GebaeudeAufwertungEntry { KostenItems = new Dictionary<String, Int32>() };
			}

			return this.Entity.GebaeudeStufen[level];
		}

		public TimeSpan GetAufwertungBauzeit()
		{
			GebaeudeAufwertungEntry aufwertung = this.GetAufwertungRequirement();

			// A missing Bauzeit counts as zero.
			return aufwertung.Bauzeit == null ? TimeSpan.Zero : aufwertung.Bauzeit.ToTimeSpan();
		}

		public Int32 GetClublevelPunktReward()
		{
			return this.GetAufwertungRequirement().BelohungClublevelPunkte;
		}

		/// <summary>
		/// Gibt die Clublevelpunkte der Aufwertung von der Stufe zurück, die das Gebäude beim Erstellen des Wrappers hatte
		/// </summary>
		/// <returns>Int32</returns>
		public Int32 GetPreviousClubLevelPunktReward()
		{
			// This uses the level captured at construction, so it keeps returning the reward for
			// that step even after the instance's level in the dictionary has risen.
			if (this.PreviousGebaeudeLevel >= this.Entity.GebaeudeStufen.Count)
			{
				return 0;
			}

			return this.Entity.GebaeudeStufen[this.PreviousGebaeudeLevel].BelohungClublevelPunkte;
		}

		public Int32 GetRequiredClubLevelForAufwertung()
		{
			return this.GetAufwertungRequirement().VorbedinungClublevel;
		}

		public GebaeudeStufe GetRequiredGebaeudeStufeForAufwertung()
		{
			return this.GetAufwertungRequirement().VorbedinungGebaeude;
		}

		public String GetRequiredGebaeudeNameForAufwertung()
		{
			GebaeudeStufe gebaeudeStufe = this.GetRequiredGebaeudeStufeForAufwertung();
			// Matched by UniqueId; if no building matches, the name is an empty string.
			Gebaeude gebaeude = this.allGebaeude.FirstOrDefault(x => x.UniqueId == gebaeudeStufe.UniqueId);

			return gebaeude == null ? String.Empty : gebaeude.Name;
		}

		public Resource GetRequiredResourceForAufwertung()
		{
			return this.GetAufwertungRequirement().KostenResource;
		}

		public Dictionary<String, Int32> GetRequiredItemsForAufwertung()
		{
			return this.GetAufwertungRequirement().KostenItems;
		}

		public Boolean IsClubLevelRequirementMet()
		{
			GebaeudeAufwertungEntry aufwertung = this.GetAufwertungRequirement();

			// Only a Clublevel prerequisite is checked; any other prerequisite type passes here.
			return aufwertung.VorbedinungTyp != GebaeudeAufwertenVorbedinungTyp.Clublevel || this.clublevel >= aufwertung.VorbedinungClublevel;
		}

		/// <summary>
		/// Prüft ob ein Gebäude auf dem Vereinsgelände die vorausgesetzte Gebäudestufe erreicht hat
		/// </summary>
		/// <returns>Boolean</returns>
		public Boolean IsBuildingRequirementMet()
		{
			GebaeudeAufwertungEntry aufwertung = this.GetAufwertungRequirement();

			// A prerequisite of any other type than Gebaeude is treated as met.
			if (aufwertung.VorbedinungTyp != GebaeudeAufwertenVorbedinungTyp.Gebaeude)
			{
				return true;
			}

			// Any instance in the dictionary counts if its UniqueId matches, it is not a
			// construction site and its level is at least the required one. For a required level
			// of 3, a finished instance at level 3 counts, while one at level 4 that is still a
			// construction site does not.
			return this.gebaeudeInstances.Values.Any(x => x.UniqueId == aufwertung.VorbedinungGebaeude.UniqueId && !x.IsBaustelle && x.GebaeudeStufe >= aufwertung.VorbedinungGebaeude.Stufe);
		}

		public Boolean HasEnoughCashForAufwertung()
		{
			Resource resource = this.GetRequiredResourceForAufwertung();

			// No resource cost, as at the last stage, counts as affordable. Otherwise the amount
			// in the resources repository must reach the cost.
			return resource == null || IoC.Get<IResourcesRepository>().Get(resource.Type) >= resource.Value;
		}
	}
}

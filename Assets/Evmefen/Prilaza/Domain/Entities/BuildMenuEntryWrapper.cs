using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Entities
{
	/// <summary>
	/// A build menu entry for one building type, taken from how many instances already exist.
	/// </summary>
	public class BuildMenuEntryWrapper : EntityWrapper<Gebaeude>
	{
		private readonly BauEntry bauEntry;
		private readonly Int32 clublevel;
		private Boolean isUnlocked;

		/// <summary>
		/// The next build entry is fixed here from instanceCount. After building, create a new
		/// wrapper to see the next step.
		/// </summary>
		public BuildMenuEntryWrapper(Gebaeude gebaeude, Int32 instanceCount, Int32 clublevel, Boolean isUnlocked, List<Item> unlockedItems, List<Lootbox> unlockedLootboxes, Int32 coins, Int32 gems)
		{
			this.Entity = gebaeude;
			this.CountOfInstances = instanceCount;
			this.clublevel = clublevel;
			this.isUnlocked = isUnlocked;
			this.UnlockedItems = unlockedItems;
			this.UnlockedLootboxes = unlockedLootboxes;
			this.bauEntry = gebaeude.GetBauEntry(instanceCount);
		}

		public List<Item> UnlockedItems{ private set; get; }

		public List<Lootbox> UnlockedLootboxes{ private set; get; }

		public Int32 CountOfInstances{ private set; get; }

		public String UniqueId
		{
			get
			{
				return this.Entity.UniqueId;
			}
		}

		public Boolean HasLimit
		{
			get
			{
				return this.Entity.HasGebaeudeLimit;
			}
		}

		public Int32 CountMaxBauLimit
		{
			get
			{
				return this.Entity.BauLimitierung.Count;
			}
		}

		/// <summary>
		/// Kosten für den Bau des nächsten Gebäudes (null, wenn keins mehr gebaut werden kann)
		/// </summary>
		public Resource Costs
		{
			get
			{
				// Costs is null once the build limit is reached.
				return this.bauEntry == null ? null : this.bauEntry.Cost;
			}
		}

		/// <summary>
		/// Clublevelpunkte für den Bau des nächsten Gebäudes
		/// </summary>
		public Int32 Reward
		{
			get
			{
				return this.bauEntry == null ? 0 : this.bauEntry.ClublevelBelohnung;
			}
		}

		public Int32 VorbedinungClublevel
		{
			get
			{
				// 0 when the build limit is reached.
				return this.bauEntry == null ? 0 : this.bauEntry.VorbedinungClublevel;
			}
		}

		/// <summary>
		/// Das Bau-Limit ist erreicht, es kann kein weiteres Gebäude gebaut werden
		/// </summary>
		public Boolean IsFinalLocked
		{
			get
			{
				return this.bauEntry == null;
			}
		}

		public Boolean IsRequirementsMet
		{
			get
			{
				// Always false once the limit is reached, whatever the club level.
				return this.bauEntry != null && this.clublevel >= this.bauEntry.VorbedinungClublevel;
			}
		}

		/// <summary>
		/// Der Eintrag ist im Baumenü noch nicht freigeschaltet
		/// </summary>
		public Boolean IsTemporaryLocked
		{
			get
			{
				return !this.isUnlocked;
			}
		}

		/// <summary>
		/// Der Eintrag ist noch nicht freigeschaltet und das Gebäude wurde noch nie gebaut
		/// </summary>
		public Boolean IsFirstTimeLocked
		{
			get
			{
				return this.IsTemporaryLocked && this.CountOfInstances == 0;
			}
		}

		public Boolean IsReadyToUnlock
		{
			get
			{
				// Still locked, but the club level for the next build has been reached.
				return this.IsTemporaryLocked && this.IsRequirementsMet;
			}
		}

		/// <summary>
		/// Das Gebäude kann gebaut werden
		/// </summary>
		public Boolean IsAvailable
		{
			get
			{
				return !this.IsTemporaryLocked && this.IsRequirementsMet;
			}
		}

		public Boolean CanAfford
		{
			get
			{
				// No costs count as affordable. Resources are read on every access, so the value
				// follows the current balance.
				return this.Costs == null || IoC.Get<IResourcesRepository>().Get(this.Costs.Type) >= this.Costs.Value;
			}
		}

		public void Unlock()
		{
			// Only clears the temporary lock. IsAvailable still depends on IsRequirementsMet.
			this.isUnlocked = true;
		}
	}
}

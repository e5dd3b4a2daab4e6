/*
 * Gathers the trainings-item and tactic-item reward wrappers of one building stage and derives
 * unlock states from them. Both lists start empty. The distinct getters reduce each list to one
 * wrapper per item name, while the state getters either look up one item by unique id or fold all
 * wrappers into a single state by fixed priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class RewardGebaeudeStufeItem
	{
		public RewardGebaeudeStufeItem()
		{
			TrainingsitemRewardWrappers = new List<TrainingsitemRewardWrapper>();
			TaktikItemRewardWrappers = new List<TaktikItemRewardWrapper>();
		}

		public List<TrainingsitemRewardWrapper> TrainingsitemRewardWrappers { get; set; }

		public List<TaktikItemRewardWrapper> TaktikItemRewardWrappers { get; set; }

		public List<TrainingsitemRewardWrapper> GetTrainingsitemWrappersDistinct()
		{
			List<TrainingsitemRewardWrapper> wrappers = new List<TrainingsitemRewardWrapper>();
			// Groups by item name and keeps from each group the wrapper with the lowest
			// Raritaetsstufe; two entries of the same name with rarities 2 and 0 reduce to the one
			// with 0. Groups come out in order of first appearance, and ties keep list order.
			foreach(var groupedWrappers in this.TrainingsitemRewardWrappers.GroupBy(x => x.Entity.Entity.Name))
			{
				wrappers.Add(groupedWrappers.ToList().OrderBy(x => x.Entity.Entity.Raritaetsstufe).First());
			}
			return wrappers;
		}

		public List<TaktikItemRewardWrapper> GetTaktikitemWrappersDistinct()
		{
			List<TaktikItemRewardWrapper> wrappers = new List<TaktikItemRewardWrapper>();
			// Same reduction as for trainings items, applied to the tactic reward wrappers.
			foreach(var groupedWrappers in this.TaktikItemRewardWrappers.GroupBy(x => x.Entity.Entity.Name))
			{
				wrappers.Add(groupedWrappers.ToList().OrderBy(x => x.Entity.Entity.Raritaetsstufe).First());
			}
			return wrappers;
		}

		public ItemFreischaltungState GetState(String itemUniqueId)
		{
			// Tactic wrappers are searched first, so if a unique id occurs in both lists the
			// tactic wrapper's state is returned; an id in neither list gives None.
			var taktikItemWrapper = this.TaktikItemRewardWrappers.FirstOrDefault(x => x.Entity.Entity.UniqueId == itemUniqueId);

			if (taktikItemWrapper != null)
			{
				return taktikItemWrapper.ItemFreischaltungState;
			}

			var trainingsitemRewardWrapper = this.TrainingsitemRewardWrappers.FirstOrDefault(x => x.Entity.Entity.UniqueId == itemUniqueId);

			if (trainingsitemRewardWrapper != null)
			{
				return trainingsitemRewardWrapper.ItemFreischaltungState;
			}

			return ItemFreischaltungState.None;
		}

		public ItemFreischaltungState GetState()
		{
			// Priority is ReadyToUnlock, then Locked, then Unlocked, each checked across both
			// lists; one locked trainings item plus one ready tactic item gives ReadyToUnlock, and
			// empty lists give None.
			Boolean hasReadyToUnlockItems = this.TrainingsitemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.ReadyToUnlock);
			hasReadyToUnlockItems = hasReadyToUnlockItems || this.TaktikItemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.ReadyToUnlock);

			if (hasReadyToUnlockItems)
			{
				return ItemFreischaltungState.ReadyToUnlock;
			}

			Boolean hasLockedItems = this.TrainingsitemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.Locked);
			hasLockedItems = hasLockedItems || this.TaktikItemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.Locked);

			if (hasLockedItems)
			{
				return ItemFreischaltungState.Locked;
			}

			Boolean hasUnlockedItems = this.TrainingsitemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.Unlocked);
			hasUnlockedItems = hasUnlockedItems || this.TaktikItemRewardWrappers.Any(x => x.ItemFreischaltungState == ItemFreischaltungState.Unlocked);

			if (hasUnlockedItems)
			{
				return ItemFreischaltungState.Unlocked;
			}

			return ItemFreischaltungState.None;
		}

		public Boolean IsItemDisabled(String uniqueId)
		{
			ItemFreischaltungState itemFreischaltungState = this.GetState(uniqueId);

			// An id found in neither list resolves to None and so counts as disabled, as does any
			// wrapper whose own state is None.
			return itemFreischaltungState == ItemFreischaltungState.None || itemFreischaltungState == ItemFreischaltungState.None;
		}
	}
}

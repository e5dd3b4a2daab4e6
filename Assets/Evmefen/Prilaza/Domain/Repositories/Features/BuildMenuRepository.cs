/*
 * Builds a build-menu view from the data package's menu tabs and tracks a shared list of unlocked
 * entry ids. SetCache supplies that list, Get and HasUnlockedBuildMenuEntry read it, and
 * UnlockBuildMenuEntry and UpdateCache add or remove ids. Get resolves each tab's building ids
 * through the building and data-package repositories, wraps them, and counts entries ready to
 * unlock per tab. GetAmountOfBuildMenuBadges rebuilds the whole menu through Get to sum those
 * counts.
 */
using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
	public class BuildMenuRepository : IBuildMenuRepository
	{
		#region Private Variables

		/// <summary>
		/// Static, so every instance of this repository shares one id list; the methods below use
		/// Cache.Data without a null check.
		/// </summary>
		private static readonly Cache<List<string>> Cache = new Cache<List<string>>();

		#endregion			

		#region Constructors

		public BuildMenuRepository()
		{

        }

		#endregion

		#region Public Methods	

		/// <summary>
		/// Replaces the shared list by reference, so later Add and Remove calls change the caller's
		/// list too.
		/// </summary>
		public void SetCache(List<string> availableBauMenuGebaeude)
		{
			Cache.Data = availableBauMenuGebaeude;
		} 

		/// <summary>
		/// Each tab maps to a list of entries, one per building id in tab order, and each tab's
		/// new-counter is set after its entries are built.
		/// </summary>
		public Dictionary<BuildMenuTabWrapper, List<BuildMenuEntryWrapper>> Get()
		{
			var buildMenu = new Dictionary<BuildMenuTabWrapper, List<BuildMenuEntryWrapper>>();

			var gebaeudeRepository = IoC.Get<IGebaeudeRepository>();
			var dataPackageRepository = IoC.Get<IDataPackageRepository>();
			var baumenu = dataPackageRepository.GetBauMenu();

			var clubLevel = IoC.Get<IClublevelRepository>().Get();
            var coinsCount = IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);
            var gemsCount = IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins);

			foreach (var baumenuTab in baumenu.Tabs)
			{		
				var tabWrapper = new BuildMenuTabWrapper(baumenuTab);
				buildMenu[tabWrapper] = new List<BuildMenuEntryWrapper>();
				int newIndicatorCounter = 0;
				foreach (var s in baumenuTab.Gebaeude)
				{
					var gebaeude = gebaeudeRepository.GetGebaeude(s);
					var instanceCount = gebaeudeRepository.GetInstanceCount(s);
					// An id found in the shared list is passed to the entry as its disabled flag.
					var buildMenuIsDisabled = Cache.Data.Contains(s);
					var itemList = new List<Item>();
					var lootboxList = new List<Lootbox>();

					if (gebaeude.GebaeudeTyp == GebaeudeTyp.Item)
					{
						ItemGebaeude itemGebaeude = gebaeude as ItemGebaeude;

						// Only the first element of Items is read; each element is cast to a
						// string id and resolved to an Item.
						foreach (var s1 in itemGebaeude.Items[0])
						{
							Item item = dataPackageRepository.GetItem(s1 as string);
							itemList.Add(item);
						}
					}

					if (gebaeude.GebaeudeTyp == GebaeudeTyp.Lootbox)
					{
						LootboxGebaeude lootboxGebaeude = gebaeude as LootboxGebaeude;

						if (lootboxGebaeude != null)
						{
							foreach (var s1 in lootboxGebaeude.LootboxRef)
							{
								// Each lootbox reference is resolved in two steps: id to
								// LootboxRef, then its LootboxName to the Lootbox.
								LootboxRef lootboxRef = dataPackageRepository.GetLootboxRef(s1 as string);
								Lootbox lootbox = dataPackageRepository.GetLootbox(lootboxRef.LootboxName);
								lootboxList.Add(lootbox);
							}
						}	
					}

                    var entryWrapper = new BuildMenuEntryWrapper(gebaeude, instanceCount, clubLevel, buildMenuIsDisabled,
																 itemList, lootboxList, coinsCount, gemsCount);

                    // Counts entries ready to unlock; for example, three entries with two ready
                    // give the tab a counter of 2.
                    newIndicatorCounter += entryWrapper.IsReadyToUnlock ? 1 : 0;

					buildMenu[tabWrapper].Add(entryWrapper);
				}

				tabWrapper.SetNewCounter(newIndicatorCounter);
			}

			return buildMenu;
		}

		/// <summary>
		/// Drops the id when the building has no BauEntry for this instance count or its club-level
		/// prerequisite exceeds the current level, e.g. prerequisite 5 at level 3.
		/// </summary>
		public void UpdateCache(Gebaeude gebaeude, int instanceCount)
		{
			BauEntry bauEntry = gebaeude.GetBauEntry(instanceCount);

			if (bauEntry == null || bauEntry.VorbedinungClublevel > IoC.Get<IClublevelRepository>().Get())
			{
				if (Cache.Data.Contains(gebaeude.UniqueId))
				{
					Cache.Data.Remove(gebaeude.UniqueId);
				}
			}
		}

		public void UnlockBuildMenuEntry(string uniqueId, Action<bool> callback)
		{
            IoC.Get<ICommandPipeline>().Add(new FreischaltenBauMenuGebaeudeCommand(uniqueId, result =>
																				   {
																					   if (!result)
																					   {
																						   IoC.Get<IEventSystem>().Notify(
																															 CommunicationErrorEvent
																																 .HttpError);
																					   }

																					   callback(result);
                                                                                   }));

			// Runs right after queuing, before the callback, so HasUnlockedBuildMenuEntry returns
			// true at once whatever result the command later reports.
			Cache.Data.Add(uniqueId);
		}

		public bool HasUnlockedBuildMenuEntry(string uniqueId)
		{
			return Cache.Data.Contains(uniqueId);
		}

		/// <summary>
		/// Sums each tab's counter; tabs with 2 and 1 ready entries give 3.
		/// </summary>
		public int GetAmountOfBuildMenuBadges()
		{
			int amount = 0;

			var baumenu = Get();

			foreach (var keyValuePair in baumenu)
			{
				amount += keyValuePair.Key.NewCounter;
			}

			return amount;
		}
		#endregion
	}
}

/*
 * The defensive variant of the tactic-slot repository. Each override resolves its data from the
 * IoC container at call time. Slots and item definitions come from the data package, inventory
 * stacks from the inventar repository, and owned items from the defensive tactic item repository.
 * IsOffensiv and GetEntityType report the defensive kind.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
	public class DefensivTaktikSlotRepository : BaseTaktikSlotRepository, IDefensivTaktikSlotRepository
	{
		public override IBaseItemInventarStackRepository<TaktikItemBase> GetInventarStackRepository()
		{
			return IoC.Get<IDefensivTaktikItemRepository>();
		}

		public override IList<TaktikSlot> GetTaktikSlots()
		{
			return IoC.Get<IDataPackageRepository>().GetDefensivTaktikSlots();
		}

		public override IList<TaktikItemBase> GetTaktikItems()
		{
			return IoC.Get<IDataPackageRepository>().GetDefensivTaktikItems().Cast<TaktikItemBase>().ToList();
		}

		/// <summary>
		/// Projects each stack from the defensive item repository to its SpezificItem and keeps the
		/// stack order, so no stacks yields an empty list.
		/// </summary>
		public override IList<TaktikItemBase> GetTaktikItemsInInventory()
		{
			var taktikitems = new List<TaktikItemBase>();
			foreach (var item in IoC.Get<IDefensivTaktikItemRepository>().GetAllItemInventarStacks())
			{
				taktikitems.Add(item.SpezificItem);
			}
			return taktikitems;
		}

		public override IList<InventarStack> GetInventarStacks()
		{
			return IoC.Get<IInventarRepository>().GetAllDefensivTaktikItems();
		}

		public override bool IsOffensiv()
		{
			return false;
		}

		public override EntityType GetEntityType()
		{
			return EntityType.TaktikItemDefensiv;
		}
	}
}

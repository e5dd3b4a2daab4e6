/*
 * Supplies the offensive-specific data and settings that BaseTaktikSlotRepository works with.
 * These are the slot definitions, the catalog of offensive items, the items the player holds, the
 * raw inventory stacks and the entity type. Every method resolves its source from the container on
 * each call. The league and World Cup slot repositories inherit all of this and override only the
 * set and remove commands.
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
    public class OffensivTaktikSlotRepository : BaseTaktikSlotRepository,
        IOffensivTaktikSlotRepository
    {
        public override IBaseItemInventarStackRepository<TaktikItemBase> GetInventarStackRepository()
        {
            return IoC.Get<IOffensivTaktikItemRepository>();
        }

        public override IList<TaktikSlot> GetTaktikSlots()
        {
            return IoC.Get<IDataPackageRepository>().GetOffensivTaktikSlots();
        }

        /// <summary>
        /// This is the full catalog from the data package, whether or not the player owns the
        /// items. GetTaktikItemsInInventory returns only owned ones.
        /// </summary>
        public override IList<TaktikItemBase> GetTaktikItems()
        {
            return new List<TaktikItemBase>(IoC.Get<IDataPackageRepository>().GetOffensivTaktikItems().Cast<TaktikItemBase>());
        }

        /// <summary>
        /// The result holds one entry per inventory stack, not one per owned unit, so a stack of
        /// three items yields a single item here.
        /// </summary>
        public override IList<TaktikItemBase> GetTaktikItemsInInventory()
        {
            var taktikItems = new List<TaktikItemBase>();
            foreach (var stack in IoC.Get<IOffensivTaktikItemRepository>().GetAllItemInventarStacks())
            {
                taktikItems.Add(stack.SpezificItem);
            }
            return taktikItems;
        }

        public override IList<InventarStack> GetInventarStacks()
        {
            return IoC.Get<IInventarRepository>().GetAllOffensivTaktikItems();
        }

        public override bool IsOffensiv()
        {
            return true;
        }

        /// <summary>
        /// Subclasses use this type to build inventory unique ids when items move between slots and
        /// inventory.
        /// </summary>
        public override EntityType GetEntityType()
        {
            return EntityType.TaktikItemOffensiv;
        }
    }
}

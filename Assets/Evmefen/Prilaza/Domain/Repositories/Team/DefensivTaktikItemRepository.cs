/*
 * Exposes defensive tactic items as a generic inventory-stack repository. The base constructor
 * receives two sources: the inventory repository's list of defensive items, which is bound when
 * the instance is built, and the data package's defensive item catalog.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class DefensivTaktikItemRepository : BaseItemInventarStackRepository<TaktikItemBase>, IDefensivTaktikItemRepository
    {
        public DefensivTaktikItemRepository() : base(IoC.Get<IInventarRepository>().GetAllDefensivTaktikItems, GetDefensivTaktikItems)
        {
        }

        IList<TaktikItemBase> IDefensivTaktikItemRepository.GetDefensivTaktikItems()
        {
            return GetDefensivTaktikItems();
        }

        /// <summary>
        /// Casts the catalog entries to the shared base item type and copies them into a new list
        /// on each call.
        /// </summary>
        private static IList<TaktikItemBase> GetDefensivTaktikItems()
        {
            return IoC.Get<IDataPackageRepository>().GetDefensivTaktikItems()
                .Cast<TaktikItemBase>().ToList();
        }
    }
}

/*
 * Gives the shared stack repository its two sources for offensive tactic items. One is the
 * player's inventory stacks, taken from the inventory repository. The other is the full catalog of
 * offensive tactic items, read from the data package and typed as TaktikItemBase.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class OffensivTaktikItemRepository :
        BaseItemInventarStackRepository<TaktikItemBase>, IOffensivTaktikItemRepository
    {
        public OffensivTaktikItemRepository() : base(IoC.Get<IInventarRepository>().GetAllOffensivTaktikItems, GetOffensivTaktikItems)
        {
        }

        IList<TaktikItemBase> IOffensivTaktikItemRepository.GetOffensivTaktikItems()
        {
            return GetOffensivTaktikItems();
        }

        /// <summary>
        /// The method is static because it is passed as a method group to the base constructor,
        /// where instance members cannot be used. It returns a new list on every call.
        /// </summary>
        private static IList<TaktikItemBase> GetOffensivTaktikItems()
        {
            return new List<TaktikItemBase>(IoC.Get<IDataPackageRepository>().GetOffensivTaktikItems().Cast<TaktikItemBase>());
        }
    }
}

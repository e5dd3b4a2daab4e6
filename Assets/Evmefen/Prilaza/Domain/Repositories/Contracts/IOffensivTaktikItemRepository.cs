/*
 * Extends IBaseItemInventarStackRepository, closed over TaktikItemBase, with one list query for
 * TaktikItemBase entries.
 */
using Evmefen.Shared.Entities.Items;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IOffensivTaktikItemRepository : IBaseItemInventarStackRepository<TaktikItemBase>
    {
        IList<TaktikItemBase> GetOffensivTaktikItems();
    }
}

/*
 * Extends IBaseItemInventarStackRepository over Spielsystem with a query for the current item, a
 * callback-confirmed change by id, a cache setter, and Init taking a lineup repository.
 */
using System;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielsystemRepository : IBaseItemInventarStackRepository<Spielsystem>
    {
        void Set(long spielsystemId, Action<bool> callback);

        Spielsystem GetCurrent();

        void SetCache(long spielsystem);

        void Init(IFussballspielerAufstellungRepository aufstellungRepro);
    }
}

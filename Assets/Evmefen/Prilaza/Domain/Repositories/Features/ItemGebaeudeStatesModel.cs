/*
 * Value type of the same shape holding an ItemGebaeudeState; a default instance has id 0 and a
 * null UniqueId.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public struct ItemGebaeudeStatesModel
    {
        public ItemGebaeudeState State;
        public long GebaeudeInstanceId;
        public string UniqueId;
    }
}

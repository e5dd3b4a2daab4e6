/*
 * Value type of the map that ILootboxRepository.GetLootboxGebaeudeStates returns; a default
 * instance has id 0.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public struct LootboxGebaeudeStatesModel
    {
        public LootboxgebaeudeState State;
        public long GebaeudeInstanceId;
        public string UniqueId;
    }
}

/*
 * Contract seeded from an ItemFreischaltung that records unlocks per ItemGebaeude and stufe, looks
 * up a LootboxContentWrapper by item unique id, and claims an item for a gebaeude instance.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IItemFreischaltungRepository
    {
        void SetCache(ItemFreischaltung itemFreischaltung);
        void AddFreischaltung(ItemGebaeude itemGebaeude, int stufe);
        LootboxContentWrapper GetLootBoxContentWrapper(string itemUniqueId);
        void Claim(string itemUniqueId, long gebaeudeInstanceId);
        ItemFreischaltungWrapper GetItemFreischaltungWrapper();
    }
}

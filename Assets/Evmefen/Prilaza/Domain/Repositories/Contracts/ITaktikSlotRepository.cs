/*
 * Contract over a slot cache that is changed per slot through bool callbacks. It is read back as a
 * model, wrappers, slots, inventory items and stacks, request objects, equipped items and the
 * required GebaeudeStufe per slot.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ITaktikSlotRepository
    {
        /// <summary>
        /// The int key and long value match the slotId and taktikItemId parameter types of
        /// SetTaktik, and GetCache returns the same Dictionary type.
        /// </summary>
        void SetCache(Dictionary<int, long> cache);

        Dictionary<int, long> GetCache();

        void SetTaktik(int slotId, long taktikItemId, Action<bool> callback);

        void RemoveTaktik(int slotId, Action<bool> callback);

        TaktikModel GetModel();

        TaktikItemWrapper GetTaktikItemWrapper(long id);

        IList<TaktikSlot> GetTaktikSlots();

        IList<TaktikItemBase> GetTaktikItemsInInventory();

        IList<InventarStack> GetInventarStacks();

        ChangeTaktikItemRequest GetTaktikItemRequest(int slotId, long taktikItemId);

        GebaeudeStufe GetRequiredGebaeudeStufe(int slotId);

        List<TaktikItemBase> GetEquippedTaktikItemBases();

        void RemoveItemsFromCache();
    }
}

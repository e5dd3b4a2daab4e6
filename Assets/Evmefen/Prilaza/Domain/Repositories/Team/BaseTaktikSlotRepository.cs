/*
 * Base for tactic slot repositories. Subclasses supply the item catalog, slot definitions,
 * inventory stacks, the offensive flag and the entity type. This class keeps a per-instance cache
 * from slot index to equipped item id, with 0 meaning empty. Slot changes are sent to the server
 * through the command pipeline, and only after success does the class update the cache and move
 * items between the inventory and the slots. GetModel combines slot definitions, building state
 * and this cache into the view model.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public abstract class BaseTaktikSlotRepository : ITaktikSlotRepository
    {
        /// <summary>
        /// Keys are slot indices and values are item ids; SetCache assigns the caller's dictionary
        /// itself, so later changes are visible to both sides.
        /// </summary>
        protected Cache<Dictionary<int, long>> cache = new Cache<Dictionary<int, long>>();
        /// <summary>
        /// Used only by RemoveItemsFromCache, which clears indices 0 to 2.
        /// </summary>
        private const int SlotCount = 3;

        public abstract IBaseItemInventarStackRepository<TaktikItemBase> GetInventarStackRepository();

        public abstract IList<TaktikSlot>   GetTaktikSlots();
        public abstract IList<TaktikItemBase> GetTaktikItems();
        public abstract IList<TaktikItemBase> GetTaktikItemsInInventory();
        public abstract IList<InventarStack> GetInventarStacks();
        public abstract bool                 IsOffensiv();
        public abstract EntityType GetEntityType();

        public void SetCache(Dictionary<int, long> cache)
        {
            this.cache.Data = cache;
        }

        public Dictionary<int, long> GetCache()
        {
            return cache.Data;
        }

        public virtual void SetTaktik(int slotId, long taktikItemId, System.Action<bool> callback)
        {
            var request = this.GetTaktikItemRequest(slotId, taktikItemId);

            // On failure a communication error is raised and the callback is never invoked; the
            // cache and inventory stay untouched.
            IoC.Get<ICommandPipeline>().Add(new SetTaktikItemCommand(request, isSuccessful =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }

                // An empty slot simply records the new id.
                if (!this.cache.Data.ContainsKey(slotId))
                {
                    this.cache.Data.Add(slotId, taktikItemId);
                }
                else
                {
                    // When replacing, a previously equipped item with a nonzero id goes back to
                    // the inventory as one unit, keyed by the unique id built from entity type and
                    // item id.
                    if (this.cache.Data[slotId] != 0)
                    {
                        var oldItemId = ItemHelper.BuildUniqueId(this.GetEntityType(), this.cache.Data[slotId]);
                        IoC.Get<IInventarRepository>().Add(oldItemId, 1);
                    }

                    this.cache.Data[slotId] = taktikItemId;
                }

                // The newly equipped item leaves the inventory in both branches; unlike
                // RemoveTaktik, the callback is called without a null check, so callers must pass
                // one.
                IoC.Get<IInventarRepository>().Remove(this.GetEntityType(), taktikItemId);

                callback(true);
            }));
        }

        public virtual void RemoveTaktik(int slotId, System.Action<bool> callback)
        {
            // Clearing a slot is sent to the server as setting item id 0.
            var request = this.GetTaktikItemRequest(slotId, 0);

            IoC.Get<ICommandPipeline>().Add(new SetTaktikItemCommand(request, isSuccessful =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }

                // A known slot returns its item to the inventory and its entry is removed rather
                // than set to 0; an unknown slot changes nothing, and the callback still runs.
                if (this.cache.Data.ContainsKey(slotId))
                {
                    var itemId = ItemHelper.BuildUniqueId(this.GetEntityType(), this.cache.Data[slotId]);
                    IoC.Get<IInventarRepository>().Add(itemId, 1);
                    this.cache.Data.Remove(slotId);
                }

                if (callback != null)
                {
                    callback(true);
                }
            }));
        }

        public TaktikModel GetModel()
        {
            var model = new TaktikModel();

            model.Slots = new List<TaktikSlotWrapper>();

            var buildings = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstances();

            var tacticSlots = this.GetTaktikSlots();

            for (int i = 0; i < tacticSlots.Count; i++)
            {
                var slot = tacticSlots[i];

                var builder = new TaktikSlotWrapperBuilder();
                builder.Entity      = slot;
                // SlotId is the position in the slot list, which is also the cache key.
                builder.SlotId      = i;
                builder.RequiredGebaeudeStufe = this.GetRequiredGebaeudeStufe(i);
                // A slot is locked when no building frees it and no item is cached for that index,
                // so an equipped slot always shows unlocked.
                builder.IsLocked    = !buildings.Any(x => slot.IsSlotFree(x)) && !this.cache.Data.ContainsKey(i);
                builder.EquippedItem = GetTaktikInSlot(i);

                model.Slots.Add(TaktikSlotWrapper.CreateInstance(builder));
            }

            model.Items = this.GetAvailableTaktiken();
            model.IsOffensiv = this.IsOffensiv();

            return model;
        }

        public List<TaktikItemBase> GetEquippedTaktikItemBases()
        {
            var items = new List<TaktikItemBase>();

            var taktiken = this.GetTaktikItems();

            // For each equipped id, the matching catalog items are collected; ids of 0 or unknown
            // ids add nothing, and the same id in two slots adds the item twice.
            this.cache.Data.Values.ToList().ForEach(x =>
            {
                items.AddRange(taktiken.Where(y => x== y.Id));
            });

            return items;
        }

        public void RemoveItemsFromCache()
        {
            // Each equipped item is removed from the inventory stack repository first, since
            // clearing the cache afterwards loses which items were equipped; only keys 0 to
            // SlotCount-1 are removed.
            GetEquippedTaktikItemBases().ForEach(this.GetInventarStackRepository().Remove);

            for (int i = 0; i < SlotCount; i++)
            {
                this.cache.Data.Remove(i);
            }
        }

        public TaktikItemWrapper GetTaktikItemWrapper(long id)
        {
            // Looked up by Id in the full catalog, not only among inventory items; an unknown id
            // yields null.
            var taktikBase = this.GetTaktikItems().FirstOrDefault(x => x.Id == id);

            if (taktikBase == null)
            {
                return null;
            }

            var wrapper = this.GetTaktikItemWrapper(taktikBase, this.GetInventarStacks());

            return wrapper;
        }

        public GebaeudeStufe GetRequiredGebaeudeStufe(int slotId)
        {
            var slots = this.GetTaktikSlots();

            // An index past the end returns null instead of throwing; with 3 slots, index 3 gives
            // null.
            if (slots.Count <= slotId)
            {
                return null;
            }

            return slots[slotId].VorbedinungGebaeude;
        }

        public ChangeTaktikItemRequest GetTaktikItemRequest(int slotId, long taktikItemId)
        {
            var request = new ChangeTaktikItemRequest();

            request.IsOffensiv = this.IsOffensiv();
            request.SlotIndex = slotId;
            request.TaktikItem = taktikItemId;

            return request;
        }

        public TaktikItemWrapper GetTaktikItemWrapper(TaktikItemBase taktikItem, IList<InventarStack> stacks)
        {
            var builder = new TaktikItemWrapperBuilder();
            builder.Entity = taktikItem;

            //This stack can be null for e.g. free trainer
            InventarStack stack = null;
            if (stacks != null && taktikItem != null)
            {
                // Stacks are matched on the item's UniqueId, not its Id; when no stack is found,
                // Amount becomes 0.
                stack = stacks.FirstOrDefault(x => x.ItemId == taktikItem.UniqueId);
            }

            builder.Amount =  stack == null ? 0 : stack.Count;
            return TaktikItemWrapper.CreateInstance(builder);
        }

        /// <summary>
        /// Same fields as GetTaktikItemRequest plus the match day, for the league variants.
        /// </summary>
        protected ChangeLigaTaktikItemRequest GetLigaTaktikItemRequest(int slotId, long taktikItemId, int spieltag)
        {
            var request = new ChangeLigaTaktikItemRequest();

            request.IsOffensiv = this.IsOffensiv();
            request.SlotIndex = slotId;
            request.TaktikItem = taktikItemId;
            request.Spieltag = spieltag;

            return request;
        }

        protected List<TaktikItemWrapper> GetAvailableTaktiken()
        {
            var items = new List<TaktikItemWrapper>();

            var stacks = this.GetInventarStacks();

            // Only items present in the inventory are listed, each with its stack count.
            foreach (var taktikItem in this.GetTaktikItemsInInventory())
            {
                items.Add(this.GetTaktikItemWrapper(taktikItem, stacks));
            }

            return items;
        }

        protected TaktikItemWrapper GetTaktikInSlot(int slotId)
        {
            // A missing entry and an entry of 0 both mean nothing is equipped.
            if (!this.cache.Data.ContainsKey(slotId))
            {
                return null;
            }

            var id = this.cache.Data[slotId];

            if (id == 0)
            {
                return null;
            }

            return this.GetTaktikItemWrapper(id);
        }
    }
}

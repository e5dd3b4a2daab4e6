/*
 * Sets and clears offensive tactic items for league matches. Each request carries the matchday
 * from Init, and the requests go through the command pipeline. Only after a successful reply does
 * the code update the slot cache and the inventory: an item placed in a slot leaves the inventory,
 * and an item it replaces or that is removed goes back. On a failed reply it raises an HttpError
 * event and skips the caller's callback entirely.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class OffensivLigaTaktikSlotRepository :
        OffensivTaktikSlotRepository
    {
        public int Spieltag { get; set; }

        /// <summary>
        /// Must be called before SetTaktik or RemoveTaktik, since both put Spieltag into the
        /// request. Before that it is 0.
        /// </summary>
        public void Init(int spieltag)
        {
            Spieltag = spieltag;
        }

        public override void SetTaktik(int slotId, long taktikItemId, Action<bool> callback)
        {
            var request = GetLigaTaktikItemRequest(slotId, taktikItemId, Spieltag);

            ICommandPipeline commandPipeline = IoC.Get<ICommandPipeline>();
            commandPipeline.Add(new SetLigaTaktikItemCommand(request, (isSuccessful) =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    return;
                }

                // Example: slot 2 holds item 15 and item 20 is set. One of item 15 is added back
                // to the inventory, slot 2 becomes 20, and one of item 20 is removed. For an empty
                // slot that is not yet in the cache, only the add and the removal of item 20
                // happen.
                if (!cache.Data.ContainsKey(slotId))
                {
                    cache.Data.Add(slotId, taktikItemId);
                }
                else
                {
                    // A stored 0 means the slot is empty, so there is no item to return.
                    if (cache.Data[slotId] != 0)
                    {
                        // Inventory entries are addressed by a unique id built from the offensive
                        // entity type and the item id.
                        var uniqueId = ItemHelper.BuildUniqueId(GetEntityType(), cache.Data[slotId]);
                        IoC.Get<IInventarRepository>().Add(uniqueId, 1);
                    }
                    cache.Data[slotId] = taktikItemId;
                }
                IoC.Get<IInventarRepository>().Remove(GetEntityType(), taktikItemId);
                // Here the callback is called without a null check, unlike in RemoveTaktik.
                callback(true);
            }));
        }

        public override void RemoveTaktik(int slotId, Action<bool> callback)
        {
            // Clearing a slot is sent as setting item id 0 in the same command.
            var request = GetLigaTaktikItemRequest(slotId, 0, Spieltag);

            ICommandPipeline commandPipeline = IoC.Get<ICommandPipeline>();
            commandPipeline.Add(new SetLigaTaktikItemCommand(request, (isSuccessful) =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    return;
                }

                // If the slot is not cached, the server call still happens, but no inventory
                // change is made.
                if (cache.Data.ContainsKey(slotId))
                {
                    var uniqueId = ItemHelper.BuildUniqueId(GetEntityType(), cache.Data[slotId]);
                    IoC.Get<IInventarRepository>().Add(uniqueId, 1);
                    cache.Data.Remove(slotId);
                }
                if (callback != null)
                {
                    callback(true);
                }
            }));
        }
    }
}

/*
 * Defensive tactic slots tied to one league match day. It overrides setting and clearing a slot to
 * send league requests that carry Spieltag. After a successful response it applies the same cache
 * and inventory updates as the base class. Init or the Spieltag setter must run before any change;
 * otherwise requests carry the default day 0.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class DefensivLigaTaktikSlotRepository : DefensivTaktikSlotRepository
    {
        public int Spieltag { get; set; }

        public void Init(int spieltag)
        {
            Spieltag = spieltag;
        }

        public override void SetTaktik(int slotId, long taktikItemId, System.Action<bool> callback)
        {
            // Spieltag is read when the request is built, so changing it later does not affect a
            // request already queued.
            var request = this.GetLigaTaktikItemRequest(slotId, taktikItemId, this.Spieltag);

            IoC.Get<ICommandPipeline>().Add(new SetLigaTaktikItemCommand(request, isSuccessful =>
            {
                // A failed command raises a communication error and skips the callback, leaving
                // the cache and inventory unchanged.
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }
                
                if (!this.cache.Data.ContainsKey(slotId))
                {
                    this.cache.Data.Add(slotId, taktikItemId);
                }
                else
                {
                    // A replaced nonzero item goes back to the inventory as one unit before the
                    // slot takes the new id.
                    if (this.cache.Data[slotId] != 0)
                    {
                        var oldItemId = ItemHelper.BuildUniqueId(this.GetEntityType(), this.cache.Data[slotId]);
                        IoC.Get<IInventarRepository>().Add(oldItemId, 1);   
                    }
                    
                    this.cache.Data[slotId] = taktikItemId;
                }

                // The new item is taken out of the inventory whether the slot was empty or
                // occupied; the callback must not be null.
                IoC.Get<IInventarRepository>().Remove(this.GetEntityType(), taktikItemId);

                callback(true);
            }));
        }

        public override void RemoveTaktik(int slotId, System.Action<bool> callback)
        {
            // Clearing sends item id 0 for this slot and match day.
            var request = this.GetLigaTaktikItemRequest(slotId, 0, this.Spieltag);

            IoC.Get<ICommandPipeline>().Add(new SetLigaTaktikItemCommand(request, isSuccessful =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
                    return;
                }

                // The slot's item returns to the inventory and its key is removed; an unknown slot
                // still reaches the callback.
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
    }
}

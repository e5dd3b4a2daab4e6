/*
 * Sets and clears offensive tactic items for the World Cup. It sends the same kind of slot
 * requests as the league variant, but with a World Cup command and without a matchday. After a
 * successful reply, the slot cache and the inventory are updated together. An item placed in a
 * slot is removed from the inventory, and the item it replaces, or the item a removal clears, is
 * added back once. A failed reply only raises an HttpError event, and the caller's callback is not
 * called.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Team;
using Evmefen.Prilaza.Network.Commands;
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
    public class OffensivWeltpokalTaktikSlotRepository :
        OffensivTaktikSlotRepository
    {
        /// <summary>
        /// Empty. There is no per-match state to prepare, unlike the league variant's matchday.
        /// </summary>
        public void Init()
        {
        }

        public override void SetTaktik(int slotId, long taktikItemId, Action<bool> callback)
        {
            // The request is built from only the slot and the item id. GetTaktikItemRequest is
            // defined in a base class.
            var request = GetTaktikItemRequest(slotId, taktikItemId);

            ICommandPipeline commandPipeline = IoC.Get<ICommandPipeline>();
            commandPipeline.Add(new SetWeltpokalTaktikItemCommand(request, (isSuccessful) =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    return;
                }

                if (!cache.Data.ContainsKey(slotId))
                {
                    cache.Data.Add(slotId, taktikItemId);
                }
                else
                {
                    // Whatever id the slot currently holds is turned into an inventory unique id
                    // and added back with count 1. The new id then overwrites it.
                    var uniqueId = ItemHelper.BuildUniqueId(GetEntityType(), cache.Data[slotId]);
                    IoC.Get<IInventarRepository>().Add(uniqueId, 1);
                    cache.Data[slotId] = taktikItemId;
                }
                // The new item leaves the inventory in both branches, after any old item has been
                // returned.
                IoC.Get<IInventarRepository>().Remove(GetEntityType(), taktikItemId);
                callback(true);
            }));
        }

        public override void RemoveTaktik(int slotId, Action<bool> callback)
        {
            // A slot is cleared by sending item id 0 in the same World Cup command.
            var request = GetTaktikItemRequest(slotId, 0);

            ICommandPipeline commandPipeline = IoC.Get<ICommandPipeline>();
            commandPipeline.Add(new SetWeltpokalTaktikItemCommand(request, (isSuccessful) =>
            {
                if (!isSuccessful)
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    return;
                }

                // Cache and inventory change only if the slot was cached. Otherwise the successful
                // reply just reaches the callback.
                if (cache.Data.ContainsKey(slotId))
                {
                    var uniqueId = ItemHelper.BuildUniqueId(GetEntityType(), cache.Data[slotId]);
                    IoC.Get<IInventarRepository>().Add(uniqueId, 1);
                    cache.Data.Remove(slotId);
                }
                // The callback may be null here, in contrast to SetTaktik, which calls it
                // unconditionally.
                if (callback != null)
                {
                    callback(true);
                }
            }));
        }
    }
}

/*
 * Holds which items each building has unlocked and lets the player claim them. AddFreischaltung
 * creates the cached ItemFreischaltung on first use and records unlocks with the current data
 * package. Claim first drops the item from the building's unlock list, then adds one of it to the
 * local inventory, and only then queues the server claim. A failed claim raises an HTTP error
 * event, and the local changes stay in place. The wrapper getters build new wrapper objects around
 * the cached data or around a single item.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands.Training;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using Evmefen.Shared.Command;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class ItemFreischaltungRepository : IItemFreischaltungRepository
    {
        #region private field

        /// <summary>
        /// Per instance, unlike the static inventory cache, so each repository instance keeps its
        /// own unlock data.
        /// </summary>
        private Cache<ItemFreischaltung> cache = new Cache<ItemFreischaltung>();

        #endregion

        public ItemFreischaltungRepository()
        {
        }

        public void AddFreischaltung(ItemGebaeude itemGebaeude, int stufe)
        {
            if (cache.Data == null)
            {
                cache.Data = new ItemFreischaltung();
            }

            // The data package cache is passed along so the unlock can be resolved against it.
            cache.Data.AddFreischaltung(itemGebaeude, stufe, IoC.Get<IDataPackageRepository>().GetCache());
        }


        /// <summary>
        /// Wraps a single item with amount 1 in a lootbox-style content object, so one unlocked
        /// item can be shown the same way as lootbox contents.
        /// </summary>
        public LootboxContentWrapper GetLootBoxContentWrapper(string itemUniqueId)
        {
            var itemFreischaltung = new LootboxContent();
            itemFreischaltung.Items = new Dictionary<string, int>();
            itemFreischaltung.Items.Add(itemUniqueId, 1);

            var itemFreischaltungWrapperBuilder = new LootboxContentBuilder();
            itemFreischaltungWrapperBuilder.LootboxContent = itemFreischaltung;

            var wrapper = LootboxContentWrapper.CreateInstance(itemFreischaltungWrapperBuilder);

            return wrapper;
        }

        public void Claim(string itemUniqueId, long gebaeudeInstanceId)
        {
            // Converts the building instance id to the building entity id, which is the key used
            // in GebaeudeToItems.
            var gebaeudeid = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId).Entity.Id;

            // Falls freischaltung existiert entferne es, ansonsten ist der Trainer local gecheatet und hat kein Cache
            if (GetItemFreischaltungWrapper().ContainsGebaeude(gebaeudeid))
            {
                GetItemFreischaltungWrapper().Entity.GebaeudeToItems[gebaeudeid].Remove(itemUniqueId);
            }

            //Local adden
            IoC.Get<IInventarRepository>().Add(itemUniqueId, 1);

            var request = new ClaimItemFreischaltungRequest
            {
                ItemGebaeudeId = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId).Entity.Id,
                ItemUniqueId = itemUniqueId
            };

            // The success flag is used only to report a communication error. The inventory and
            // unlock changes made above are not undone.
            IoC.Get<ICommandPipeline>().Add(new ClaimItemFreischaltungCommand(request, success =>
            {
                if (!success)
                {
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            }));
        }

        public ItemFreischaltungWrapper GetItemFreischaltungWrapper()
        {
            // A new wrapper is built on every call around whatever cache.Data holds at that
            // moment, which may be null before the first unlock or SetCache.
            var wrapperBuilder = new ItemFreischaltungWrapperBuilder {Entity = cache.Data};
            return ItemFreischaltungWrapper.CreateInstance(wrapperBuilder);
        }

        public void SetCache(ItemFreischaltung itemFreischaltung)
        {
            cache.Data = itemFreischaltung;
        }
    }
}

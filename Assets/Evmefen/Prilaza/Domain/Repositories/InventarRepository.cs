/*
 * Keeps the player's inventory in one cache shared by every instance and answers inventory
 * questions from it. Refresh clears the cache and, once it holds no data, queues a
 * GetInventarCommand whose result replaces the cached Inventar. Add and Remove change only the
 * local cached Inventar by unique id and queue no command of their own. The getters hand out the
 * cached stack lists for each item group, and the size and count methods sum stack counts over
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class InventarRepository : IInventarRepository
    {
        #region private properties

        /// <summary>
        /// Static, so every InventarRepository instance reads and writes the same Inventar;
        /// SetCache or a completed fetch replaces it for all of them.
        /// </summary>
        private static readonly Cache<Inventar> Cache = new Cache<Inventar>();

        public ICommandPipeline CommandPipeline
        {
            // Resolved from the container on each access rather than stored, so it picks up
            // whatever pipeline is registered at call time.
            get { return IoC.Get<ICommandPipeline>(); }
        }

        #endregion


        #region public methods

        /// <summary>
        /// The cache is invalidated before UpdateInventar so that its HasCachedData check can fail
        /// and a fetch is queued; the callback runs only from inside that command's result handler.
        /// </summary>
        public void Refresh(Action callback)
        {
            Cache.InvalidateCache();
            UpdateInventar(callback);
        }

        public void Refresh()
        {
            Refresh(null);
        }

        /// <summary>
        /// A null entity is ignored, which lets callers such as SetNewSelected pass a possibly
        /// empty previous selection without checking it.
        /// </summary>
        public void Add<TEntity>(TEntity entity) where TEntity : Item
        {
            if (entity == null)
            {
                return;
            }

            Cache.Data.AddItem(entity.UniqueId);
        }

        /// <summary>
        /// Takes a ready-made unique id and an explicit amount, so it can be used without an Item
        /// instance, for example when an unlocked item is claimed.
        /// </summary>
        public void Add(string uniqueId, int amount)
        {
            Cache.Data.AddItemWithAmount(uniqueId, amount);
        }

        /// <summary>
        /// The unique id is built from type and id with ItemHelper, so this matches entries added
        /// through an Item's UniqueId only if both produce the same form.
        /// </summary>
        public void Remove(EntityType type, long id)
        {
            Cache.Data.RemoveItem(ItemHelper.BuildUniqueId(type, id));
        }

        public void Remove<TEntity>(TEntity entity) where TEntity : Item
        {
            if (entity == null)
            {
                return;
            }

            Cache.Data.RemoveItem(entity.UniqueId);
        }

        public void Add<TEntity>(IList<TEntity> entities) where TEntity : Item
        {
            if (entities == null)
            {
                return;
            }

            foreach (var item in entities)
            {
                Cache.Data.AddItem(item.UniqueId);
            }
        }

        public void Remove<TEntity>(IList<TEntity> entities) where TEntity : Item
        {
            if (entities == null)
            {
                return;
            }

            foreach (var item in entities)
            {
                Cache.Data.RemoveItem(item.UniqueId);
            }
        }


        public IList<InventarStack> GetAllSpielsystem()
        {
            return Cache.Data.Spielsystem;
        }

        public IList<InventarStack> GetAllSpezialaktion()
        {
            return Cache.Data.Spezialaktion;
        }

        public IList<InventarStack> GetAllTrainingItems()
        {
            return Cache.Data.TrainingsItem;
        }

        public IList<InventarStack> GetAllForschungsdokumente()
        {
            return Cache.Data.Forschungsdokument;
        }

        public IList<InventarStack> GetAllDefensivTaktikItems()
        {
            return Cache.Data.TaktikItemDefensiv;
        }

        public IList<InventarStack> GetAllOffensivTaktikItems()
        {
            return Cache.Data.TaktikItemOffensiv;
        }

        /// <summary>
        /// Several stacks may carry the same item id, so their counts are summed: stacks for "a"
        /// with counts 3 and 2 give 5. A null or empty list gives 0.
        /// </summary>
        public int GetAmountOfZwischenItems(string uid)
        {
            if (Cache.Data.ZwischenItem == null || Cache.Data.ZwischenItem.Count == 0)
            {
                return 0;
            }

            return Cache.Data.ZwischenItem.Sum(x => x.ItemId == uid ? x.Count : 0);
        }

        public void SetCache(Inventar inventar)
        {
            Cache.Data = inventar;
        }

        /// <summary>
        /// Counts only training items, Spielsystem and Spezialaktion stacks, leaving out research
        /// documents, tactic items and ZwischenItem. Non-positive counts are skipped: training
        /// counts 2 and -1 plus a Spielsystem count of 3 give 5.
        /// </summary>
        public int CurrentInventarSize()
        {
            var size = 0;
            size += GetAllTrainingItems().Where(x => x.Count > 0).Sum(x => x.Count);
            size += GetAllSpielsystem().Where(x => x.Count > 0).Sum(x => x.Count);
            size += GetAllSpezialaktion().Where(x => x.Count > 0).Sum(x => x.Count);
            return size;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Looks the entity up only in the list for its own type. UniqueTrikotPart always reports
        /// false, and any type not handled here throws.
        /// </summary>
        private bool ItemExistsInInventar<TEntity>(TEntity entity) where TEntity : Item
        {
            InventarStack result;
            System.Func<InventarStack, bool> predicate = stack => stack.ItemId == entity.UniqueId;

            switch (entity.Type)
            {
                case EntityType.TrainingsItem:
                    result = GetAllTrainingItems().FirstOrDefault(predicate);
                    break;
                case EntityType.Spielsystem:
                    result = GetAllSpielsystem().FirstOrDefault(predicate);
                    break;
                case EntityType.Spezialaktion:
                    result = GetAllSpezialaktion().FirstOrDefault(predicate);
                    break;
                case EntityType.Forschungsdokument:
                    result = GetAllForschungsdokumente().FirstOrDefault(predicate);
                    break;
                case EntityType.UniqueTrikotPart:
                    result = null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Type entity {0} doenst support an InventarLimitierung", entity.Type));
            }

            return result != null;
        }

        /// <summary>
        /// If the cache still holds data, nothing is queued and the callback is never called.
        /// </summary>
        private void UpdateInventar(Action callback)
        {
            if (!Cache.HasCachedData)
            {
                CommandPipeline.Add(new GetInventarCommand(result =>
                {
                    // The fetched Inventar replaces the shared cache before the callback runs, so
                    // the callback sees fresh data.
                    Cache.Data = result;

                    if (callback != null)
                    {
                        callback();
                    }
                }));
            }
        }
        #endregion
    }
}

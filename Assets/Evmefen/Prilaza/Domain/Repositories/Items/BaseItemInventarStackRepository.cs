/*
 * Serves as a generic base for item repositories that pair inventory stacks with item definitions
 * and track one selected item. Stacks and item definitions come from delegates, so every call
 * reads the current data. Add and Remove forward to the inventory repository. Set selects an item,
 * waiting for the server when the command blocks and selecting at once otherwise. SetNewSelected
 * puts the old selection back into the inventory and takes the new one out of it. Subclasses can
 * change the category type, how items map to categories, and sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public class BaseItemInventarStackRepository<TEntity> : IBaseItemInventarStackRepository<TEntity> where TEntity : Item
    {
        #region private field

        /// <summary>
        /// Called anew on each use, so it always returns the current item definitions.
        /// </summary>
        protected readonly Func<IList<TEntity>> Items;

        private readonly Func<IList<InventarStack>> stacks;

        /// <summary>
        /// Holds the currently selected item. Null means no item is selected, and that is what
        /// UseCurrent restores.
        /// </summary>
        protected readonly Cache<TEntity> CurrentSetItem = new Cache<TEntity>();

        #endregion

        public BaseItemInventarStackRepository(Func<IList<InventarStack>> stacks, Func<IList<TEntity>> items)
        {
            this.stacks = stacks;
            Items = items;
        }

        #region properties

        public ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public IInventarRepository InventarRepository
        {
            get { return IoC.Get<IInventarRepository>(); }
        }

        public IDataPackageRepository DataPackageRepository
        {
            get { return IoC.Get<IDataPackageRepository>(); }
        }

        /// <summary>
        /// Chooses which category set GetKategorienWithAllItemInventarStacks groups by; subclasses
        /// that override it should also override ItemBelongsToCategory to match.
        /// </summary>
        protected virtual KategorieType KategorieType
        {
            get { return KategorieType.Raritaetsstufe; }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gibt alle Items mit Inventarstack wieder. Wenn ein Item im Inventar vorhanden ist, wird der Stack !=0 sein.
        /// Ansonsten wird ein Stack mit Counter 0 Wiedergeben.
        /// </summary>
        public IList<ItemInventarStack<TEntity>> GetAllItemInventarStacks()
        {
            // Yields one entry per inventory stack. Items() is called again for each stack, and an
            // entry's Item is null when no definition has a matching unique id.
            var result = new List<ItemInventarStack<TEntity>>();

            if (stacks == null)
            {
                return result;
            }

            foreach (var inventarstack in stacks())
            {
                result.Add(EntitiesToInventarStack(inventarstack, Items()));
            }


            return SortInventarStacks(result);
        }

        public void Add(TEntity entity)
        {
            InventarRepository.Add(entity);
        }

        public void Remove(TEntity entity)
        {
            InventarRepository.Remove(entity);
        }

        public void Remove(EntityType type, long id)
        {
            InventarRepository.Remove(type, id);
        }

        /// <summary>
        /// Only clears the selection; no inventory change or event happens here.
        /// </summary>
        public void UseCurrent()
        {
            CurrentSetItem.Data = null;
        }

        /// <summary>
        /// A category gets a key only once a stack falls into it, so empty categories are missing
        /// from the result. First throws if no category matches an item.
        /// </summary>
        public Dictionary<Kategorie, IList<ItemInventarStack<TEntity>>> GetKategorienWithAllItemInventarStacks()
        {
            var result = new Dictionary<Kategorie, IList<ItemInventarStack<TEntity>>>();

            var kategorien = IoC.Get<IKategorieRepository>().GetKategorien(KategorieType);

            foreach (var stack in GetAllItemInventarStacks())
            {
                // First returns the instance from kategorien, so every stack in one category lands
                // under the same dictionary key.
                var kategorie = kategorien.First(x => ItemBelongsToCategory(stack.SpezificItem, x));
                if (!result.ContainsKey(kategorie))
                {
                    result[kategorie] = new List<ItemInventarStack<TEntity>>();
                }

                result[kategorie].Add(stack);
            }
            return result;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// The default maps by rarity: an item whose Raritaetsstufe has int value 2 falls into the
        /// category whose EnumValue is 2.
        /// </summary>
        protected virtual bool ItemBelongsToCategory(TEntity item, Kategorie category)
        {
            // category.EnumValue weil es Ambiguous call gibt bei enum (System.int)
            return (int) item.Raritaetsstufe == category.EnumValue;
        }

        protected virtual IList<ItemInventarStack<TEntity>> SortInventarStacks(List<ItemInventarStack<TEntity>> result)
        {
            // The default keeps the original order and returns a new list.
            return result.ToList();
        }

        protected void Set(long id, Action<bool> callback, BackendCommand<long, bool> setCommand)
        {
            //Wenn das neue Item bereits Aktiv ist soll es nicht wieder geset
            //werden, sonst hat es den gleichen Effekt wie useCurrent()
            if (CurrentSetItem.Data != null)
            {
                if (CurrentSetItem.Data.Id == id)
                {
                    callback(true);
                    return;
                }
            }

            var isSetCommandSuccessul = false;
            // A blocking command has to succeed on the server before the selection changes. A
            // non-blocking one changes it right away and reports failures only through the error
            // event.
            if (setCommand.IsBlocking)
            {
                // The result is stored in a captured flag because the follow-up ActionCommand has
                // to read it later.
                setCommand.Callback = result => { isSetCommandSuccessul = result; };

                CommandPipeline.Add(setCommand);
                // Queued right after setCommand, so when the pipeline runs commands in order, the
                // flag already holds the server result when this runs.
                CommandPipeline.Add(new ActionCommand(() =>
                {
                    if (isSetCommandSuccessul)
                    {
                        SetNewSelected(id);
                    }

                    callback(isSetCommandSuccessul);
                }));
            }
            else
            {
                setCommand.Callback = result =>
                {
                    if (!result)
                    {
                        IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                    }
                };


                CommandPipeline.Add(setCommand);
                // The selection changes and callback(true) is sent before the server answers,
                // whatever the answer turns out to be.
                SetNewSelected(id);
                callback(true);
            }
        }

        /// <summary>
        /// The swap keeps inventory counts consistent: the new item leaves the inventory and the
        /// old one returns. If id matches no item, the selection becomes null and the Remove call
        /// does nothing, because the inventory repository ignores null entities.
        /// </summary>
        protected void SetNewSelected(long id)
        {
            //Das "gewählte" Item wandert in die eigenen Items
            var prevSetItem = CurrentSetItem.Data;

            //Das neue Item Wird aus der Liste der eigenen Items entfernt
            var currentSetItem = Items().FirstOrDefault(x => x.Id == id);

            //Das neue Item wird gewählt
            CurrentSetItem.Data = currentSetItem;

            //Im Inventar passen wir die Variablen an
            Remove(currentSetItem);

            // On the first selection prevSetItem is null, so nothing is added back.
            Add(prevSetItem);

            // Published even when the new selection is null, so subscribers must handle a null
            // Item.
            IoC.Get<IPublishSubscribe>().Publish(new ItemSetEvent<TEntity>(currentSetItem));
        }

        /// <summary>
        /// Sets the selection from loaded data without touching the inventory or publishing an
        /// event, unlike SetNewSelected.
        /// </summary>
        protected void SetCacheInternal(long id)
        {
            CurrentSetItem.Data = Items().FirstOrDefault(x => x.Id == id);
        }

        #endregion

        #region private methods

        private ItemInventarStack<TEntity> EntitiesToInventarStack(InventarStack inventarstack,
            IList<TEntity> entities)
        {
            var stack = new ItemInventarStack<TEntity>();
            stack.Item = entities.FirstOrDefault(x => x.UniqueId == inventarstack.ItemId);
            stack.Count = inventarstack.Count;

            return stack;
        }

        #endregion
    }
}

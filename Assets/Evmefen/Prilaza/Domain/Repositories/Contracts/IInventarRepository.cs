/*
 * Contract for an item store that is filled through SetCache from an Inventar, changed by Item
 * instances or by keys, and read back as InventarStack lists grouped by kind.
 */
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IInventarRepository
    {
        /// <summary>
        /// The generic overloads accept any Item subtype, either singly or as an IList.
        /// </summary>
        void Add<TEntity>(TEntity entity) where TEntity : Item;
        void Add<TEntity>(IList<TEntity> entities) where TEntity : Item;
        void Remove<TEntity>(TEntity entity) where TEntity : Item;
        void Remove<TEntity>(IList<TEntity> entities) where TEntity : Item;

        IList<InventarStack> GetAllSpielsystem();
        IList<InventarStack> GetAllSpezialaktion();

        IList<InventarStack> GetAllTrainingItems();

        IList<InventarStack> GetAllForschungsdokumente();

        IList<InventarStack> GetAllDefensivTaktikItems();

        IList<InventarStack> GetAllOffensivTaktikItems();

        void Refresh(Action callback);

        void SetCache(Inventar inventar);

        int CurrentInventarSize();

        /// <summary>
        /// These overloads key by a string uniqueId with an amount, or by an EntityType plus a long
        /// id, instead of by Item objects.
        /// </summary>
        void Add(string uniqueId, int amount);

        void Remove(EntityType type, long id);

        int GetAmountOfZwischenItems(string uid);

        void Refresh();
    }
}

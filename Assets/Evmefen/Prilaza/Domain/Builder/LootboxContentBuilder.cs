/*
 * Builds a lootbox content wrapper. For each item key in the content it looks up the item in the
 * data package and wraps it, then keeps a copy of those entries sorted by descending rarity.
 * Lootbox and LootboxContent must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Builder
{
    public class LootboxContentBuilder
    {
        public Lootbox Lootbox { get; set; }

        public LootboxContent LootboxContent { get; set; }

        public LootboxContentWrapper Build(LootboxContentWrapper instance)
        {
            var dataPackageRepository = IoC.Get<IDataPackageRepository>();

            instance.Entity = LootboxContent;
            instance.Lootbox = Lootbox;
            instance.Items = new Dictionary<string, LootboxContentEntry>();

            foreach (var item in LootboxContent.Items)
            {
                // Dictionary.Add throws ArgumentException if a key appears twice.
                instance.Items.Add(item.Key, new LootboxContentEntry(dataPackageRepository.GetItem(item.Key)));
            }

            // die seltensten Items stehen vorne, da sie beim Öffnen zuletzt gezeigt werden
            instance.SortedItems = instance.Items.OrderByDescending(x => x.Value.Item.Raritaetsstufe).ToList();

            return instance;
        }
    }
}

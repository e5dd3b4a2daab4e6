/*
 * Records, per building id, which item unique ids that building unlocks. AddFreischaltung gets a
 * building's items for a level and resolves them through the DataPackage. It then collapses them
 * to one item per type and name and appends their ids to that building's list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class ItemFreischaltung
    {
        public ItemFreischaltung()
        {
            GebaeudeToItems = new Dictionary<long, List<string>>();
        }

        [DataMember]
        public Dictionary<long, List<string>> GebaeudeToItems { get; set; }

        /// <summary>
        /// Groups items by Type, then by Name within each type, and keeps the item with the lowest
        /// Raritaetsstufe for each type-and-name pair. For example, two items of the same type and
        /// name with rarities 2 and 1 yield only the rarity-1 item. Ties keep the earlier item,
        /// because OrderBy is stable.
        /// </summary>
        public static List<Item> GetDistinctItems(List<Item> items)
        {
            var distinct = new List<Item>();

            foreach (var group in items.GroupBy(x => x.Type))
            {
                var dict = new Dictionary<string, List<Item>>();

                foreach (var g in group)
                {
                    if (!dict.ContainsKey(g.Name))
                        dict[g.Name] = new List<Item>();

                    dict[g.Name].Add(g);
                }

                foreach (var key in dict.Keys)
                {
                    var item = dict[key]
                        .OrderBy(x => x.Raritaetsstufe)
                        .FirstOrDefault();
                    if (item != null)
                        distinct.Add(item);
                }
            }

            return distinct;
        }

        public void AddFreischaltung(ItemGebaeude itemGebaeude, int stufe, DataPackage dataPackage)
        {
            var items = itemGebaeude.GetItems(stufe);

            // If the level has no items, nothing is recorded and the building gets no dictionary
            // entry at all.
            if (items.Count == 0)
                return;

            if (!GebaeudeToItems.ContainsKey(itemGebaeude.Id))
            {
                GebaeudeToItems[itemGebaeude.Id] = new List<string>();
            }

            var fullItems = new List<Item>();

            foreach (var item in items)
            {
                // Entries that GetItem cannot resolve come back as null and are dropped.
                var temp = dataPackage.GetItem(item);
                if (temp != null)
                    fullItems.Add(temp);
            }

            fullItems = GetDistinctItems(fullItems);

            // Ids are appended rather than replaced, so repeated calls for the same building add
            // to its list and can repeat ids.
            GebaeudeToItems[itemGebaeude.Id].AddRange(fullItems.Select(x => x.UniqueId));
        }
    }
}

/*
 * One rarity entry of a lootbox: how many item-list draws it makes and a weight for each item list
 * name. GetValidItemEntries turns the named lists into weighted groups of entries, with
 * unavailable items filtered out. HasError checks the draw count and that every named list exists
 * in the data package.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class LootboxRaritaetsEntry : IErrorHandling
    {
        public LootboxRaritaetsEntry()
        {
            ItemLists = new Dictionary<string, int>();
        }

        /// <summary>
        /// Anzahl der Auschüttungen von Itemlisten.
        /// </summary>
        [DataMember]
        public int AnzahlAuschuettungen { get; set; }

        /// <summary>
        /// Die Wahrscheinlichkeit welche die Itemliste erhält gezogen zu werden.
        /// Key = Itemliste
        /// Value = Wahrscheinlichkeit.
        /// </summary>
        [DataMember]
        public Dictionary<string, int> ItemLists { get; set; }

        /// <summary>
        /// Returns a dictionary whose keys are freshly built entry lists and whose values are the
        /// configured weights. Names with no matching Itemliste are skipped, and so are lists that
        /// end up empty. Because the keys are new list instances, lookups by key only work by
        /// reference.
        /// </summary>
        public Dictionary<List<ItemlisteBaseEntry>, int> GetValidItemEntries(List<string> notAvailableItems,
            List<Itemliste> itemlisten)
        {
            var dict = new Dictionary<List<ItemlisteBaseEntry>, int>();

            foreach (var entry in ItemLists)
            {
                var itemliste = itemlisten.FirstOrDefault(x => x.Name == entry.Key);
                if (itemliste == null)
                    continue;

                var list = new List<ItemlisteBaseEntry>();

                if (itemliste.Items != null && itemliste.Items.Count > 0)
                {
                    foreach (var item in itemliste.Items)
                    {
                        var temp = new ItemlisteEntry();
                        temp.Name = item.Name;
                        temp.Gewichtung = item.Gewichtung;

                        // An entry with no nested items is kept as it is, with no filtering.
                        if (item.Items.Count <= 0)
                        {
                            list.Add(temp);
                            continue;
                        }

                        // Nested items found in notAvailableItems are removed. For example, items
                        // [a,b] with a unavailable leave [b]; if every item is removed, the entry
                        // is skipped.
                        temp.Items = item.Items.Where(x => !notAvailableItems.Contains(x)).ToList();

                        if (temp.Items.Count <= 0)
                            continue;

                        list.Add(temp);
                    }
                }

                if (itemliste.Currencies != null && itemliste.Currencies.Count > 0)
                {
                    // Currency entries are added after the item entries as the same objects, and
                    // they are never filtered.
                    list.AddRange(itemliste.Currencies.Cast<ItemlisteBaseEntry>());
                }

                if (list.Count > 0)
                {
                    dict.Add(list, entry.Value);
                }
            }

            return dict;
        }

        /// <summary>
        /// Fails on zero draws, or on the first item list name that has no match by Name in the
        /// data package's Itemlisten.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (AnzahlAuschuettungen == 0)
            {
                return $"AnzahlAuschuettungen darf nicht 0 sein!";
            }

            foreach (var itemListe in ItemLists.Keys)
            {
                var list = datapackageErrorHandling.DataPackage.Itemlisten.FirstOrDefault(x => x.Name == itemListe);
                if (list == null)
                {
                    return $"Die Itemliste: {itemListe} existiert nicht!";
                }
            }

            return string.Empty;
        }
    }
}

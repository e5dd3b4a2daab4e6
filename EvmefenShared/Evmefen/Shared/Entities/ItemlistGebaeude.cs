/*
 * Defines a lootbox building and the reference data for the item lists a lootbox draws from.
 * LootboxItemListenReferenz holds levels plus three groups of item list ids, and its HasError
 * validates each LootboxStufe in order. CheckItemList resolves list ids against the item lists,
 * then each entry's item ids against all items, with an optional rarity filter. LootboxGebaeude
 * reports GebaeudeTyp.Lootbox and keeps its lootbox references as string ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class LootboxItemListenReferenz : Evmefen.Shared.Entities.ErrorHandling.IErrorHandling
    {
        public LootboxItemListenReferenz()
        {
            // Only Stufen is created here. The three item list id lists stay null unless
            // deserialization fills them.
            this.Stufen = new List<LootboxStufe>();
        }

        [DataMember]
        public List<LootboxStufe> Stufen { get; set; }
        [DataMember]
        public List<string> StandardItemListen { get; set; }
        [DataMember]
        public List<string> SelteneItemListen { get; set; }
        [DataMember]
        public List<string> EpischeItemListen { get; set; }
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Levels are checked in list order, and the first non-empty message is returned as is.
            foreach (LootboxStufe stufe in this.Stufen)
            {
                var error = stufe.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }
            return string.Empty;
        }
        private static string ItemListeError(string itemListeName, string message)
        {
            return string.Format("Itemlist {0}: {1}", itemListeName, message);
        }
        /// <summary>
        /// Stops at the first missing list, missing item or rarity not allowed. A null
        /// allowedRaritaeten skips the rarity check, while an empty one rejects every item.
        /// </summary>
        string CheckItemList(List<string> listendIds, List<Itemliste> itemListen, List<Item> allItems, List<Raritaetsstufe> allowedRaritaeten)
        {
            foreach (string itemListId in listendIds)
            {
                // A list is matched by UniqueId, which is the list's Name.
                var itemList = itemListen.FirstOrDefault(x => x.UniqueId == itemListId);
                if (itemList == null)
                    return ItemListeError(itemListId, "Liste existiert nicht");
                foreach (ItemlisteEntry entry in itemList.Items)
                {
                    foreach (var itemId in entry.Items)
                    {
                        var item = allItems.FirstOrDefault(x => x.UniqueId == itemId);
                        if (item == null)
                            return ItemListeError(itemListId, string.Format("Item {0} doesn't exists", itemId));
                        if (allowedRaritaeten != null && !allowedRaritaeten.Contains(item.Raritaetsstufe))
                            return ItemListeError(itemListId, string.Format("Item {0} hat die Rarität {1} muss aber einer der folgenden haben {2}.",
                                    item.UniqueId, item.Raritaetsstufe, string.Join(", ", allowedRaritaeten.ConvertAll(x => x.ToString()).ToArray())));
                    }
                }
            }
            return string.Empty;
        }
    }

    [Serializable]
    [DataContract]
    public class LootboxGebaeude : Gebaeude
    {
        public override GebaeudeTyp GebaeudeTyp
        {
            get
            {
                return GebaeudeTyp.Lootbox;
            }
        }
          [DataMember]
        public List<string> LootboxRef { get; set; }
    }
}

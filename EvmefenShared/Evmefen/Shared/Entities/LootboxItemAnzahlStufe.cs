/*
 * Serializable per-rarity card counts (standard, rare and epic), with a check that each count list
 * is as long as the matching item-list collection in a LootboxItemListenReferenz.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class LootboxItemAnzahlStufe
    {
        /// <summary>
        /// Starts with empty lists, so HasError can read Count on a new instance without hitting
        /// null.
        /// </summary>
        public LootboxItemAnzahlStufe()
        {
            StandardItemKartenanzahl = new List<int>();
            SelteneItemKartenanzahl = new List<int>();
            EpischeItemKartenanzahl = new List<int>();
        }

        [DataMember]
        public List<int> StandardItemKartenanzahl {get;set;}
        [DataMember]
        public List<int> SelteneItemKartenanzahl { get; set; }
        [DataMember]
        public List<int> EpischeItemKartenanzahl { get; set; }


        /// <summary>
        /// Compares the lengths in the order standard, rare, epic and returns only the first
        /// mismatch. For example, 3 reference standard lists against 2 standard counts returns the
        /// standard message, even if epic also differs. An empty string means all lengths match.
        /// </summary>
        public string HasError(LootboxItemListenReferenz referenz)
        {
            if (referenz.StandardItemListen.Count != this.StandardItemKartenanzahl.Count) return "Error with Standard Listen und Standard Item Anzahl";
            if (referenz.SelteneItemListen.Count != this.SelteneItemKartenanzahl.Count) return "Error with Seltene Listen und Seltene Item Anzahl";
            if (referenz.EpischeItemListen.Count != this.EpischeItemKartenanzahl.Count) return "Error with Epische Listen und Epische Item Anzahl";
            return string.Empty;

        }
    }
}

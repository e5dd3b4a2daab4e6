/*
 * Defines a lootbox: its name, rarity, recharge timer, an opening condition with a required count,
 * a number of charges and a reference to item lists. HasError checks it against a data package in
 * a fixed order. It tests the counts first, then requires each building whose first lootbox
 * reference points at this box to have as many levels as the box's item-list levels. Last, it
 * hands off to the item-list reference's own check. The first problem is returned as a message,
 * and an empty string means valid.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Lootbox
    {
        public Lootbox()
        {
            this.Name = string.Empty;
            this.Raritaet = Raritaetsstufe.Gewoehnlich;
            this.Timer = new EntityTimeSpan();
            this.OeffnungsBedingung = LootboxBedingung.Keine;
            this.OeffnungsBedingungAnzahl = 0;
            this.ItemListenReferenz = new LootboxItemListenReferenz();
            // One charge is the smallest value HasError accepts.
            this.Aufladungen = 1;
        }

        public string UniqueId
        {
            get
            {
                // The id is derived from Name and is not a data member, so renaming a box changes
                // its id.
                return "Lootbox_" + this.Name;
            }
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Raritaetsstufe Raritaet { get; set; }

        [DataMember]
        public EntityTimeSpan  Timer { get; set; }

        [DataMember]
        public LootboxBedingung OeffnungsBedingung { get; set; }
        
        [DataMember]
        public int OeffnungsBedingungAnzahl { get; set; }

        [DataMember]
        public int Aufladungen { get; set; }

        [DataMember]
        public LootboxItemListenReferenz ItemListenReferenz { get; set; }

        [DataMember]
        public bool DisableItemFreischaltung { get; set; }

        #region HasError

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            string error;
            // A count of zero or less is rejected only when an opening condition is set; with
            // Keine the count is ignored.
            if (this.OeffnungsBedingungAnzahl <= 0 && this.OeffnungsBedingung != LootboxBedingung.Keine)
            {
                error = string.Format("Lootbox mit namen {0} OeffnungsBedingungAnzahl darf nicht kleiner gleich 0 sein.", this.Name);
            }
            else if (this.Aufladungen < 1)
            {
                error = string.Format("Lootbox mit namen {0} muss mindestens eine Aufladung erlauben.", this.Name);
            }
            else if (this.ItemListenReferenz == null || this.ItemListenReferenz.Stufen == null || this.ItemListenReferenz.Stufen.Count == 0)
            {
                error = this.CreateDefaultError("ItemlistenReferenz oder keine Stufe ist vorhanden!");
            }
            else
            {
                // References belong to this box by LootboxName, and buildings match when the id of
                // their first reference is among those; buildings with an empty reference list are
                // skipped.
                var lootboxRefsOfCurrentLootbox = datapackageErrorHandling.DataPackage.LootboxRef.Where(x => x.LootboxName == this.Name).ToList();
                var gebaeude = datapackageErrorHandling.DataPackage.LootboxGebaeude.Where(x => x.LootboxRef.Count > 0 && lootboxRefsOfCurrentLootbox.Select(y => y.UniqueId).Contains(x.LootboxRef[0])).ToList();
                foreach (var g in gebaeude)
                {                    
                    // Returns at the first mismatch, for example a building with 3 levels against
                    // a box with 2 Stufen.
                    if (g.GebaeudeStufen.Count != this.ItemListenReferenz.Stufen.Count)
                    {
                        error = this.CreateDefaultError(string.Format("Gebaeude {0} hat {1} Stufen die Lootbox aber nur {2}.", g.Name, g.GebaeudeStufen.Count, this.ItemListenReferenz.Stufen.Count));
                        return error;
                    }
                }
                
                // This runs only after every matched building agrees, and its message gets the
                // box-name prefix.
                var itemlistenrefError = this.ItemListenReferenz.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(itemlistenrefError))
                {
                    error = this.CreateDefaultError(itemlistenrefError);
                }
                else
                    error = string.Empty;
            }
            return error;
        }

        private string CreateDefaultError(string error)
        {
            // Prefixes a message with the box name, for example "Lootbox Gold : ...".
            return string.Format("Lootbox {0} : " + error, this.Name);
        }
        #endregion
    }
}

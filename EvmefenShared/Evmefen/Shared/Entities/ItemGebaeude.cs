/*
 * Defines a building whose levels unlock items, where Items holds one list of item ids per level
 * and index 0 belongs to level 1. GetItems returns one level's list. GetNotAvailableItems collects
 * the lists still locked for a placed instance. HasError validates the table against the
 * datapackage only after the base building checks pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class ItemGebaeude : Gebaeude
    {
        public ItemGebaeude()
        {
            Items = new List<List<string>>();
        }

        public override GebaeudeTyp GebaeudeTyp
        {
            get { return GebaeudeTyp.Item; }
        }

        [DataMember]
        public List<List<string>> Items { get; set; }

        public List<string> GetNotAvailableItems(GebaeudeInstance gebaeudeInstance)
        {
            var notAvailable = new List<string>();
            if (Items == null)
                return notAvailable;
            // With no instance, or an instance of a different building, nothing of this building
            // counts as unlocked, so every item of every level is returned.
            if (gebaeudeInstance == null || gebaeudeInstance.UniqueId != this.UniqueId)
                return Items.SelectMany(x => x).ToList();
            // The loop starts at the instance's level, so level 2 with three lists adds only
            // Items[2] (Items[0] and Items[1] are unlocked), and level 0 adds all lists.
            for (int i = gebaeudeInstance.GebaeudeStufe; i < Items.Count; i++)
            {
                notAvailable.AddRange(Items[i]);
            }
            return notAvailable;
        }
        public List<string> GetItems(int stufe)
        {
            // Levels are 1-based, so stufe 1 maps to Items[0]. Level 0, or a level past the last
            // list, yields a fresh empty list.
            if (stufe == 0 || Items == null || stufe > Items.Count)
                return new List<string>();
            return Items[stufe - 1];
        }
        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // A base error is returned before any item check runs.
            string error = base.HasError(datapackageErrorHandling);
            if (!string.IsNullOrEmpty(error))
                return error;
            // There must be exactly one unlock list per level, so 3 levels need 3 lists.
            if (Items.Count != GebaeudeStufen.Count)
                return string.Format("In ItemGebaeude {0} wurde eine andere anzahl stufen {1} wie items freischaltungsstufen {2} angelegt.", Name, GebaeudeStufen.Count, Items.Count);
            else
            {
                List<string> allItems = datapackageErrorHandling.AllItems.Select(x => x.UniqueId).ToList();
                // Holds every other item building, compared by UniqueId, so that each item can be
                // unlocked by only one building in the whole datapackage.
                List<ItemGebaeude> ohterItemGebaeude = datapackageErrorHandling.AllGebaeude.Where(x => x is ItemGebaeude).Cast<ItemGebaeude>().Where(x => x.UniqueId != this.UniqueId).ToList();
                // Returns at the first unknown item or the first item another building also
                // unlocks. It reaches string.Empty only if every item passes.
                foreach (List<string> items in Items)
                {
                    foreach (string item in items)
                    {
                        if (!allItems.Contains(item))
                            return string.Format("In ItemGebaeude {0} wurde item {1} deklariert welches nicht existiert.", Name, item);
                        //hier nach nachschauen dass nicht auch ein anderes GebEude auch das item wie unser gebäude freigeschaltet
                        foreach (ItemGebaeude other in ohterItemGebaeude)
                        {
                            foreach (List<string> otherItems in other.Items)
                            {
                                if (otherItems.Contains(item))
                                    return string.Format("In ItemGebaeude {0} wurde das item {1} als freischaltbar deklariert, sowie in ItemGebaeude {2}.", Name, item, other.Name);
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}

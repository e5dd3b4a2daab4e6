/*
 * Defines item lists made of weighted entries. ItemlisteEntry names item ids,
 * ItemlisteCurrencyEntry names a resource type with a min/max amount, and both get a name and
 * weight from ItemlisteBaseEntry. Itemliste.HasError checks each item entry against the
 * datapackage, then each currency entry, and wraps the first error it finds with the list's name.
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
    public class ItemlisteCurrencyEntry : ItemlisteBaseEntry
    {
        public ItemlisteCurrencyEntry()
        {
            // Amount starts as a fresh MinMaxValue, so Id and HasError can read Min and Max on a
            // new entry. Type defaults to Euro.
            this.Amount = new MinMaxValue();
            Type = ResourceType.Euro;
        }
        [DataMember]
        public ResourceType Type { get; set; }
        [DataMember]
        public MinMaxValue Amount { get; set; }

        public string Id
        {
            // Joins the type name, min and max with underscores. Only error messages use it here.
            get { return Type.ToString() + "_" + Amount.Min + "_" + Amount.Max; }
        }

        public string HasError()
        {
            // Only negative bounds are rejected. A Min above Max is not checked.
            if (Amount.Min < 0 || Amount.Max < 0)
                return string.Format("Der Amount von dem Itemlist Currency Entry '{0}' darf nicht kleiner 0 sein.", Id);

            return string.Empty;
        }
    }

    [Serializable]
    [DataContract]
    public class ItemlisteBaseEntry
    {
        public ItemlisteBaseEntry()
        {
            // Weight defaults to 0, and an item entry with weight 0 and no items fails validation.
            Gewichtung = 0;
        }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Gewichtung { get; set; }
        public string UniqueId
        {
            // The name doubles as the id, so entries sharing a name share an id.
            get { return Name; }
        }
    }

    [Serializable]
    [DataContract]
    public class ItemlisteEntry : ItemlisteBaseEntry,ErrorHandling.IErrorHandling
    {
        public ItemlisteEntry()
        {
            Items = new List<string>();
        }
        

        [DataMember]
        public List<string> Items { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // An empty id fails before the lookup. Every other id must match the UniqueId of an
            // item in AllItems.
            foreach (var itemUniqueId in Items)
            {
                if (string.IsNullOrEmpty(itemUniqueId))
                    return "Ein Item Listen Eintrag enthält eine referenz auf ein Item, wobei die referenz leer ist.";
                var item = datapackageErrorHandling.AllItems.FirstOrDefault(x => x.UniqueId == itemUniqueId);
                if (item == null)
                    return string.Format("The item {0} does not exist as item!", itemUniqueId);
            }
            // An entry with no items needs a nonzero weight. An entry with items may keep weight
            // 0.
            if (this.Gewichtung==0 && this.Items.Count==0)
                return "Ein kein Item Listen Entry muss eine Gewichtung haben.";
            return string.Empty;
        }
    }
    [Serializable]
    [DataContract]
    public class Itemliste : ErrorHandling.IErrorHandling
    {
        public Itemliste()
        {
            Items = new List<ItemlisteEntry>();
            Currencies = new List<ItemlisteCurrencyEntry>();
        }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<ItemlisteEntry> Items { get; set; }
        [DataMember]
        public List<ItemlisteCurrencyEntry> Currencies { get; set; }

        public string UniqueId
        {
            get { return Name; }
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Item entries are checked before currency entries, and the first error ends
            // validation.
            foreach (var entry in Items)
            {
                var error = entry.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                    return CreateDefaultError(error);
            }
            foreach (ItemlisteCurrencyEntry entry in Currencies)
            {
                var error = entry.HasError();
                if (!string.IsNullOrEmpty(error))
                    return CreateDefaultError(error);
            }
            return string.Empty;
        }

        /// <summary>
        /// Prefixes the inner message with the list name so the failing list can be found.
        /// </summary>
        string CreateDefaultError(string error)
        {
            return string.Format("The itemlist: {0} is not valid: {1}", Name, error);
        }
    }
}

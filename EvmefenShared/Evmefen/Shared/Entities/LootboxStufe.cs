/*
 * One lootbox level, grouping rarity entries by Raritaetsstufe. Validation walks every entry
 * across all rarities and returns the first error message, or an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class LootboxStufe : IErrorHandling
    {
        public LootboxStufe()
        {
            RaritaetsEntries = new Dictionary<Raritaetsstufe, List<LootboxRaritaetsEntry>>();
        }

        [DataMember]
        public Dictionary<Raritaetsstufe, List<LootboxRaritaetsEntry>> RaritaetsEntries { get; set; }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // SelectMany flattens each rarity's list, so entries are checked rarity by rarity in
            // the dictionary's enumeration order.
            foreach (var entries in RaritaetsEntries.SelectMany(x => x.Value))
            {
                var error = entries.HasError(datapackageErrorHandling);
                if (!string.IsNullOrEmpty(error))
                {
                    return error;
                }
            }

            return string.Empty;
        }
    }
}

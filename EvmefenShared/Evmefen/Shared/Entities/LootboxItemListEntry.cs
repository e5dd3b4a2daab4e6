/*
 * Serializable entry that names a single item list by its string.
 */
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class LootboxItemListEntry
    {
        [DataMember]
        public string ItemListe { get; set; }
    }
}

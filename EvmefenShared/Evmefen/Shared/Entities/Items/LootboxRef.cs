/*
 * Item that points to a lootbox by name. It adds only that name and its type tag and keeps the
 * base validation.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class LootboxRef : Item
    {
        [DataMember]
        public string LootboxName { get; set; }

        public override EntityType Type
        {
            get { return EntityType.LootboxRef; }
        }
    }
}

/*
 * Request body to claim an item unlock, naming the item by its unique id string and by
 * ItemGebaeudeId.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ClaimItemFreischaltungRequest
    {
        [DataMember]
        public long ItemGebaeudeId { get; set; }

        [DataMember]
        public string ItemUniqueId { get; set; }
    }
}

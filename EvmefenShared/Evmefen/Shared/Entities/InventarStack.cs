/*
 * Pairs an item's unique id with how many of it the inventory holds.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities {
    [DataContract()]
    [Serializable()]
    public class InventarStack {
        [DataMember()]
        public string ItemId{get;set;}
        [DataMember()]
        public int Count{get;set;}
    }
}

/*
 * Named group of item strings with a count. UniqueId prefixes Name with a constant and is computed
 * on read, not serialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class StartressourcenItemEntry
    {
        private const string ItemIdPrefix = "StartressourcenItemEntry_";

        public string UniqueId { get { return ItemIdPrefix + Name; } }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int AnzahlItems { get; set; }

        [DataMember]
        public List<string> Items { get; set; }

        /// <summary>
        /// Returns an empty string for every entry.
        /// </summary>
        public string HasError()
        {
            return String.Empty;
        }
    }
}

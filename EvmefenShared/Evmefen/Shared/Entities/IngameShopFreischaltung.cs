/*
 * Per-player shop state: the available category ids, a two-level int-keyed map under
 * BoughtContainer, and a list of transactions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class IngameShopFreischaltung
    {
        public IngameShopFreischaltung()
        {
            // All three collections start empty, so callers can add to a new instance without null
            // checks.
            AvailableKategorien = new List<int>();
            BoughtContainer = new Dictionary<int, Dictionary<int, int>>();
            Transactions = new List<Transaction>();
        }

        [DataMember]
        public List<int> AvailableKategorien { get; set; }

        [DataMember]
        public Dictionary<int, Dictionary<int, int>> BoughtContainer { get; set; }

        [DataMember]
        public List<Transaction> Transactions { get; set; }
    }
}

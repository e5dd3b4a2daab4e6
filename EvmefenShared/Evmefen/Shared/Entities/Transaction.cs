/*
 * Record of one purchase: store transaction and product ids, UTC purchase time, client currency
 * and localized price, and what it granted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class Transaction
    {
        /// <summary>
        /// Both grant collections start empty, so a purchase that grants nothing still serializes
        /// as empty rather than null.
        /// </summary>
        public Transaction()
        {
            ReceivedResources = new List<Resource>();
            ReceivedItems = new Dictionary<string, int>();
        }

        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public string ProductId { get; set; }

        [DataMember]
        public DateTime BuyedOnUtc { get; set; }

        [DataMember]
        public string ClientIsoCurrencyCode { get; set; }

        [DataMember]
        public decimal LocalizedPrice { get; set; }

        [DataMember]
        public List<Resource> ReceivedResources { get; set; }

        [DataMember]
        public Dictionary<string, int> ReceivedItems { get; set; }
    }
}

/*
 * Bundles the current transfer offers, which start as an empty list, with a ValidUntil time and a
 * CanGetNewAngeboteForFree flag, serialized as one data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    [DataContract]
    public class TransfermarktAngebote
    {
        public TransfermarktAngebote()
        {
            Angebote = new List<TransfermarktAngebot>();
        }

        [DataMember]
        public List<TransfermarktAngebot> Angebote { get; set; }

        [DataMember]
        public DateTime ValidUntil { get; set; }

        [DataMember]
        public bool CanGetNewAngeboteForFree { get; set; }
    }
}

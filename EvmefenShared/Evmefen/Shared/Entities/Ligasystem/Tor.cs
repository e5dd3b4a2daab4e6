/*
 * One goal with Torschuetze and Vorlagengeber Guids; only the number of Tor entries decides a
 * result.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class Tor
    {
        [DataMember]
        public Guid Torschuetze { get; set; }

        [DataMember]
        public Guid Vorlagengeber { get; set; }
    }
}

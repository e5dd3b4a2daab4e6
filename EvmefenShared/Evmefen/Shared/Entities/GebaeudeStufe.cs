/*
 * Serializable pairing of a building definition's UniqueId with one level number.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class GebaeudeStufe
    {
        [DataMember]
        public string UniqueId { get; set; }

        [DataMember]
        public int Stufe { get; set; }
    }
}

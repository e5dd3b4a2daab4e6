/*
 * Serializable integer range whose bounds both default to 0; their order is not enforced here.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class MinMaxValue
    {
        [DataMember]
        public int Min { get; set; }

        [DataMember]
        public int Max { get; set; }
    }
}

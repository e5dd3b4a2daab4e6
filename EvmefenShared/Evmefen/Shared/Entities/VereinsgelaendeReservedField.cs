/*
 * Serializable rectangle, given as a south-west cell and a size, marking grid area that buildings
 * may not use.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class VereinsgelaendeReservedField
    {
        [DataMember]
        public VereinsgelaendeVector SouthWestCell { get; set; }

        [DataMember]
        public VereinsgelaendeVector Size { get; set; }
    }
}

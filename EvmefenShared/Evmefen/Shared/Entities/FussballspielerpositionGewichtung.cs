/*
 * Data contract giving a football player position an integer weighting and integer X/Y pitch
 * coordinates, all plain values that default to zero.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerpositionGewichtung
    {
        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public int Gewichtung { get; set; }

        [DataMember]
        public int SpielfeldCoordX { get; set; }

        [DataMember]
        public int SpielfeldCoordY { get; set; }
    }
}

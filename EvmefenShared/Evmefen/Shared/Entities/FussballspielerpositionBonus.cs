/*
 * Data contract pairing a football player position with an integer bonus; it carries values only.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerpositionBonus
    {
        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public int Bonus { get; set; }
    }
}

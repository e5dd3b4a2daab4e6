/*
 * Pairs a special action, identified by a long, with a player position for serialization as a data
 * contract.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerpositionSpezialaktion
    {
        [DataMember]
        public long Spezialaktion { get; set; }

        [DataMember]
        public Fussballspielerposition Position { get; set; }
    }
}

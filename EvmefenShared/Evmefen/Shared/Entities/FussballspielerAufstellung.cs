/*
 * Assigns one player, identified by Guid, to a lineup position, serialized as a data contract.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class FussballspielerAufstellung
    {
        [DataMember]
        public Guid Fussballspieler { get; set; }

        [DataMember]
        public Fussballspielerposition Position { get; set; }
    }
}

/*
 * Position with a plus/minus value for a training item. It is serialized with IsReference, so
 * shared instances keep their identity.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract(IsReference=true)]
    public class TrainingsitemPosition
    {
        [DataMember]
        public Fussballspielerposition Position { get; set; }

        [DataMember]
        public int PlusMinus { get; set; }
    }
}

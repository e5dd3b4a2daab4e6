/*
 * Answer to a Spielsystem change: whether it succeeded, and the line-up as at most one player guid
 * per position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class SetSpielsystemResult
    {
        [DataMember]
        public bool IsSuccessful { get; set; }

        [DataMember]
        public Dictionary<Fussballspielerposition, Guid> Aufstellung { get; set; }
    }
}

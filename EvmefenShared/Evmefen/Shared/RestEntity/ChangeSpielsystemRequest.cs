/*
 * Request body choosing a Spielsystem by its id.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ChangeSpielsystemRequest
    {
        [DataMember]
        public long SpielsystemId { get; set; }
    }
}

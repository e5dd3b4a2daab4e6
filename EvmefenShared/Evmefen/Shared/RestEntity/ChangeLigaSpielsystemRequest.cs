/*
 * Request body choosing a Spielsystem by id for the match plan of one Liga Spieltag.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ChangeLigaSpielsystemRequest
    {
        [DataMember]
        public long SpielsystemId { get; set; }

        [DataMember]
        public int Spieltag { get; set; }
    }
}

/*
 * Request body reporting an amount of one resource type for tracking.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class TrackingRequest
    {
        [DataMember]
        public ResourceType ResourceType { get; set; }

        [DataMember]
        public int Amount { get; set; }
    }
}

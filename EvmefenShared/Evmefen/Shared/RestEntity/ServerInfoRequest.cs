/*
 * Request body for server info: the device id string and the versions of the client and of its
 * data package.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ServerInfoRequest
    {
        [DataMember]
        public string DeviceId { get; set; }

        [DataMember]
        public EvmefenVersion ClientVersion { get; set; }

        [DataMember]
        public EvmefenVersion DatapackageVersion { get; set; }
    }
}

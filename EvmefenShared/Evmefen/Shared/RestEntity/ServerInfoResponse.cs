/*
 * Answer to a server info request, holding a DataPackage and the maintenance status with its text.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ServerInfoResponse
    {
        [DataMember]
        public DataPackage DataPackage { get; set; }

        [DataMember]
        public MaintenanceStatus MaintenanceInfo { get; set; }
    }
}

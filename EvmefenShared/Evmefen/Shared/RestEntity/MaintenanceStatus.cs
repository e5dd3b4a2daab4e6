/*
 * Carries a maintenance text for the client as a plain string; ServerInfoResponse holds it.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class MaintenanceStatus
    {
        [DataMember]
        public string DeveloperMaintenanceText { get; set; }
    }
}

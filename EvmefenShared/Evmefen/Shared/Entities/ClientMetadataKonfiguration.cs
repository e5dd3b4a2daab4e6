/*
 * Client metadata as a serializable contract, holding the minimum client version next to an older
 * string version member marked obsolete.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
		[Serializable]
        [DataContract]
    public class ClientMetadataKonfiguration
    {
		[DataMember]
		[Obsolete("Deprecated with version v0.7")]
		public string ClientVersion { get; set; }

        [DataMember]
		public EvmefenVersion MinClientVersion { get; set; }
    }
}

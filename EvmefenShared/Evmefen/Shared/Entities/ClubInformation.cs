/*
 * Serializable data contract holding a club's name and a list of Guids, the latter marked obsolete
 * in favor of other data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class ClubInformation
    {
        [DataMember]
        public string ClubName { get; set; }

        [DataMember]
        [Obsolete("Use the data of the TeamActor instead.")]
        public List<Guid> Team { get; set; }
    }
}

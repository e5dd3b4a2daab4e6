/*
 * Request body to move a building instance, named by id, so that it stands at a new
 * Vereinsgelaende cell.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class VerschiebenGebauedeRequest
    {
        [DataMember]
        public long GebaeudeInstanceId { get; set; }

        [DataMember]
        public VereinsgelaendeVector NewPosition { get; set; }
    }
}

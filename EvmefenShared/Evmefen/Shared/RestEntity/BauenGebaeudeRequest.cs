/*
 * Request body to build a building, named by its unique id string, at a cell of the
 * Vereinsgelaende.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class BauenGebaeudeRequest
    {
        [DataMember]
        public string GebaeudeUniqueId { get; set; }

        [DataMember]
        public VereinsgelaendeVector BauPosition { get; set; }
    }
}

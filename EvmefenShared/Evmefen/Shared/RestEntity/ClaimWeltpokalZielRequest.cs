/*
 * Request body claiming one Weltpokal goal, named by its index.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class ClaimWeltpokalZielRequest
    {
        [DataMember]
        public int WeltpokalZielIndex { get; set; }
    }
}

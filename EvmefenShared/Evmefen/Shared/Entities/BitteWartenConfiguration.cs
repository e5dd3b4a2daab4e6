/*
 * Serializable data contract holding a list of hint strings, which stays null until it is
 * assigned.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class BitteWartenConfiguration
    {
        [DataMember]
        public List<string> Hints { get; set; }
    }
}

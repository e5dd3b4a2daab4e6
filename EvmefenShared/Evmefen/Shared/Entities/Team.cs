/*
 * Team with a name and the Guids of its football players. Both start non-null, as an empty string
 * and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Team
    {
        public Team()
        {
            Name = String.Empty;
            Fussballspieler = new List<Guid>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<Guid> Fussballspieler { get; set; }
    }
}

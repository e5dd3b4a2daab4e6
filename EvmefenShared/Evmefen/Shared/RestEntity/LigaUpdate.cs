/*
 * Answer about the user's Liga: flags telling whether none exists and whether it is current,
 * previous or outdated, plus the current and the previous Liga.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Shared.RestEntity
{
    [Serializable]
    [DataContract]
    public class LigaUpdate
    {
        /// <summary>
        /// Nothing here keeps these flags exclusive of each other.
        /// </summary>
        [DataMember]
        public bool NoLigaExists { get; set; }

        [DataMember]
        public bool IsCurrent { get; set; }

        [DataMember]
        public bool IsPrevious { get; set; }

        [DataMember]
        public bool IsOutdated { get; set; }

        [DataMember]
        public Liga CurrentLiga { get; set; }

        [DataMember]
        public Liga PreviousLiga { get; set; }
    }
}

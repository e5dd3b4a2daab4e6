/*
 * Per-player match report: goal and assist counts with the minute of each, and flags for yellow,
 * yellow-red and red cards.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class SpielberichtFussballspielerStatistik
    {
        public SpielberichtFussballspielerStatistik()
        {
            // Both minute lists start empty rather than null. Nothing here ties their lengths to
            // Tore or Torvorlagen, so each count and its list are set separately.
            this.ToreMinute = new List<int>();
            this.TorvorlagenMinute = new List<int>();
        }

        /// <summary>
        /// count of Tore
        /// </summary>
        [DataMember]
        public int Tore { get; set; }

        /// <summary>
        /// Minute of Tor
        /// </summary>
        [DataMember]
        public List<int> ToreMinute { get; set; }

        /// <summary>
        /// count of TorVorlagen
        /// </summary>
        [DataMember]
        public int Torvorlagen { get; set; }

        /// <summary>
        /// Minute of Vorlagen
        /// </summary>
        [DataMember]
        public List<int> TorvorlagenMinute { get; set; }

        [DataMember]
        public bool GelbeKarte { get; set; }

        [DataMember]
        public bool GelbRoteKarte { get; set; }

        [DataMember]
        public bool RoteKarte { get; set; }
    }
}

/*
 * One matchday: its Tag number, its matches, and an evaluated flag. Liga.SpieltageAuswerten sets
 * the flag, and once it is set GetLigaspielIfValidToStart refuses to start the matchday's matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaSpieltag
    {
        public LigaSpieltag ()
        {
            Spiele = new List<LigaSpiel> ();
        }

        [DataMember]
        public int Tag { get; set; }

        [DataMember]
        public List<LigaSpiel> Spiele { get; set; }

        [DataMember]
        public bool IsAusgewertet { get; set; }
    }
}

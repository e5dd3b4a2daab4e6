/*
 * A team's lineup for one matchday: a Guid per position, lists of offensive and defensive tactic
 * item ids, and a Spielsystem id. The constructor starts with empty collections, so none of them
 * is null on a new object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaSpieltagAufstellung
    {
        public LigaSpieltagAufstellung()
        {
            Aufstellung = new Dictionary<Fussballspielerposition, Guid>();
            OffensivTaktikItems = new List<long>();
            DefensivTaktikItems = new List<long>();
        }

        [DataMember]
        public int Spieltag { get; set; }

        [DataMember]
        public Dictionary<Fussballspielerposition, Guid> Aufstellung { get; set; }

        [DataMember]
        public List<long> OffensivTaktikItems { get; set; }

        [DataMember]
        public List<long> DefensivTaktikItems { get; set; }

        [DataMember]
        public long Spielsystem { get; set; }
    }
}

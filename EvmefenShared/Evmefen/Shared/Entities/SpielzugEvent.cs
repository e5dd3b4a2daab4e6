/*
 * Record of one move in a match: the event type, the Spielzug, the match minute and the phase
 * results. The constructor starts the phase list empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class SpielzugEvent
    {
        public SpielzugEvent()
        {
            Phases = new List<SpielzugPhaseResult>();
        }

        [DataMember]
        public SpielzugEventType SpielzugEventType { get; set; }

        [DataMember]
        public Spielzug Spielzug { get; set; }

        [DataMember]
        public int Spielminute { get; set; }

        [DataMember]
        public List<SpielzugPhaseResult> Phases { get; set; }
    }
}

/*
 * Outcome of one phase of a move: the attacking and defending positions, whether the attack
 * succeeded, each side's bonus, a standard-situation flag and the card shown. It has no defaults
 * or checks.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class SpielzugPhaseResult
    {
        [DataMember]
        public Fussballspielerposition Angriff { get; set; }

        [DataMember]
        public Fussballspielerposition Abwehr { get; set; }

        [DataMember]
        public bool IsAngriffSuccessful { get; set; }

        [DataMember]
        public int AngreiferBonus { get; set; }

        [DataMember]
        public int VerteidigerBonus { get; set; }

        [DataMember]
        public bool IsStandardsituation { get; set; }

        [DataMember]
        public KartenTyp Karte { get; set; }
    }
}

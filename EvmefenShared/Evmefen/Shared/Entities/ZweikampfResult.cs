/*
 * Result of a single duel: whether the attack succeeded, each side's bonus, and the
 * PreventSpezialaktionUsage flag.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class ZweikampfResult
    {
        public ZweikampfResult()
        {
            // Assigns the values these members would already hold by default: false and 0.
            IsAngriffSuccessful = false;
            AngreiferBonus = VerteidigerBonus = 0;
            PreventSpezialaktionUsage = false;
        }

        [DataMember]
        public bool IsAngriffSuccessful { get; set; }

        [DataMember]
        public int AngreiferBonus { get; set; }

        [DataMember]
        public int VerteidigerBonus { get; set; }

        [DataMember]
        public bool PreventSpezialaktionUsage { get; set; }
    }
}

/*
 * Tracks per-user progress state between seasons: attempts in the current level, the last
 * promotion and relegation times, and the team-strength span seen this season.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalTracking
    {
        public WeltpokalTracking()
        {
            // -1 marks a user never initialised. `WeltpokalUser.Init` sets it to 1. The strength
            // fields use 0 as "not yet set".
            AttemptsInCurrentWeltpokalLevel = -1;
            LastPromotion = DateTime.MinValue;
            LastRelegated = DateTime.MinValue;
            MinTeamStrength = 0;
            MaxTeamStrength = 0;
        }

        [DataMember]
        public int AttemptsInCurrentWeltpokalLevel { get; set; }

        [DataMember]
        public DateTime LastPromotion { get; set; }

        [DataMember]
        public DateTime LastRelegated { get; set; }

        [DataMember]
        public int MinTeamStrength { get; set; }

        [DataMember]
        public int MaxTeamStrength { get; set; }
    }
}

/*
 * One running training: an identifier, a training item id, the players taking part, any boosts, a
 * start time in server time zone, the remaining duration for the client and the duration after
 * bonuses.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Trainingsablauf
    {
        public Trainingsablauf()
        {
            this.Boosts = new List<TrainingsablaufBoost>();
            this.Fussballspieler = new List<Guid>();
            // Each constructed instance gets a new random identifier, but it is a data member, so
            // deserialization supplies the stored one.
            this.Trainingsidentifier = Guid.NewGuid();
        }

        [DataMember]
        public Guid Trainingsidentifier { get; set; }

        [DataMember]
        public long Trainingsitem { get; set; }

        [DataMember]
        public List<Guid> Fussballspieler { get; set; }

        [DataMember]
        public List<TrainingsablaufBoost> Boosts { get; set; }

        [DataMember]
        public DateTime StartZeitpunktInServerTimeZone { get; set; }

        [DataMember]
        public TimeSpan RestdauerForClient { get; set; }

        /// <summary>
        /// Dauer des trainings nach anbringung von bonus
        /// </summary>
        [DataMember]
        public TimeSpan Dauer { get; set; }
    }
}

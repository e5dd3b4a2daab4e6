/*
 * One boost on a training: start time in server time zone, duration, remaining duration for the
 * client, strength as a float and an id.
 */
using System;

using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TrainingsablaufBoost
    {
        public TrainingsablaufBoost()
        {
            // Each constructed boost gets a new random id.
            this.BoostId = Guid.NewGuid();
        }

        [DataMember]
        public DateTime StartZeitpunktInServerTimeZone { get; set; }

        [DataMember]
        public TimeSpan Boostdauer { get; set; }

        [DataMember]
        public TimeSpan BoostRestdauerForClient { get; set; }

        [DataMember]
        public float Booststaerke { get; set; }

        [DataMember]
        public Guid BoostId { get; set; }
    }
}

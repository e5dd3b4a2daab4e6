/*
 * Training state of one building: a slot count, the running trainings keyed by a long, and the
 * last boost applied.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TrainingsablaufGebaeude
    {
        public TrainingsablaufGebaeude()
        {
            // The dictionary starts empty, and nothing in this class limits its size to SlotCount.
            this.RunningTrainings = new Dictionary<long, Trainingsablauf>();
        }

        [DataMember]
        public int SlotCount { get; set; }

        [DataMember]
        public Dictionary<long, Trainingsablauf> RunningTrainings { get; set; }

        [DataMember]
        public TrainingsablaufBoost LastTrainingsablaufBoost { get; set; }
    }
}

/*
 * Holds every training building keyed by a long and collects the players assigned to running
 * trainings across all of them.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Trainingsstate
    {
        public Trainingsstate()
        {
            this.TrainingGebaeude = new Dictionary<long, TrainingsablaufGebaeude>();
        }

        [DataMember]
        public Dictionary<long, TrainingsablaufGebaeude> TrainingGebaeude { get; set; }

        /// <summary>
        /// Returns all spieleridentifier that are in the training slots.
        /// </summary>
        public List<Guid> GetAllFussballSpielerInSlots()
        {
            // Null training entries are skipped, and the list is not deduplicated, so a player
            // listed in two trainings appears twice.
            List<Guid> resultlist = new List<Guid>();

            foreach (var gebaeude in this.TrainingGebaeude)
            {
                foreach (var training in gebaeude.Value.RunningTrainings)
                {
                    if (training.Value != null)
                    {
                        resultlist.AddRange(training.Value.Fussballspieler);
                    }
                }
            }

            return resultlist;
        }
    }
}

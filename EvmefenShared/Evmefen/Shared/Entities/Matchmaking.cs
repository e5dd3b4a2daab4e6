/*
 * Matchmaking and leaderboard settings, with defaults assigned in the constructor: waiting time,
 * minimum lineup, next-button factor and baseline, retry count, season and leaderboard update
 * intervals, and top-list sizes.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class Matchmaking
    {
        /// <summary>
        /// Public, so other code can refer to the same defaults the constructor assigns.
        /// </summary>
        public const int DefaultWartezeitInSeconds = 5;
        public const int DefaultMinimumAufstellung = 7;

        public Matchmaking()
        {
            TeamstaerkeVarianz = new MinMaxValue();
            WartezeitInSeconds = DefaultWartezeitInSeconds;
            MinimumAufstellung = DefaultMinimumAufstellung;
            NextButtonFactor = 10;
            NextButtonBaseline = -50;
            MaxTries = 3;
            // Season updates default to a span of 14 days and leaderboard updates to 1 hour, set
            // through EntityTimeSpan's Day and Hour.
            SeasonUpdateTime = new EntityTimeSpan()
                {
                    Day = 14
                };
            LeaderboardUpdateTime = new EntityTimeSpan()
                {
                    Hour = 1
                };

            MaxSeasonTopListSize = 3;
            MaxTopListSize = 200;
        }
        [DataMember]
        public int MaxSeasonTopListSize { get; set; }
        [DataMember]
        public int MaxTopListSize { get; set; }
        [DataMember]
        public EntityTimeSpan LeaderboardUpdateTime { get; set; }
        [DataMember]
        public EntityTimeSpan SeasonUpdateTime { get; set; }
        /// <summary>
        /// TeamstaerkeVarianz starts as 0..0, and nothing here checks that Min stays at or below
        /// Max.
        /// </summary>
        [DataMember]
        public MinMaxValue TeamstaerkeVarianz { get; set; }
        [DataMember]
        public int WartezeitInSeconds { get; set; }
        [DataMember]
        public int MaxTries { get; set; }
        [DataMember]
        public int NextButtonFactor { get; set; }
        [DataMember]
        public int NextButtonBaseline { get; set; }
        [DataMember]
        public int MinimumAufstellung { get; set; }

        /// <summary>
        /// Returns an empty string for any configuration; the class does not implement
        /// IErrorHandling.
        /// </summary>
        public string HasError()
        {
            return String.Empty;
        }

    }
}

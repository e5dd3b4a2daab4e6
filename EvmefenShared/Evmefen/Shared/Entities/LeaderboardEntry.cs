/*
 * One leaderboard row with user, team name, Elo, previous position and club level, stamped with a
 * UTC time.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class LeaderboardEntry
    {
        public LeaderboardEntry()
        {
            // The default is the UTC time of construction, but EntryDate is a data member, so a
            // deserialized entry carries its stored date instead.
            this.EntryDate = DateTime.UtcNow;
        }

        #region Properties

        [DataMember]
        public DateTime EntryDate { get; set; }

        [DataMember]
        public Guid UserId { get; set; }

        [DataMember]
        public string TeamName { get; set; }
   
        [DataMember]
        public int Elo { get; set; }

        [DataMember]
        public int OldPosition { get; set; }

        [DataMember]
        public int ClubLevel { get; set; }
        #endregion
    }
}

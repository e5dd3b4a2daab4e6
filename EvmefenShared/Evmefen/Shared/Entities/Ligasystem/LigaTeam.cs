/*
 * A team's entry in a league, with its name, league level and fame; level and fame start at 0.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaTeam
    {
        public LigaTeam ()
        {
            LigaLevel = 0;
            Fame = 0;
        }

        [DataMember]
        public Guid TeamId { get; set; }

        [DataMember]
        public string TeamName { get; set; }

        [DataMember]
        public int LigaLevel { get; set; }

        [DataMember]
        public int Fame { get; set; }

        /// <summary>
        /// Copies name, level and fame from the update and leaves TeamId unchanged.
        /// </summary>
        public void Update (LigaTeam ligaTeamUpdate)
        {
            TeamName = ligaTeamUpdate.TeamName;
            LigaLevel = ligaTeamUpdate.LigaLevel;
            Fame = ligaTeamUpdate.Fame;
        }
    }
}

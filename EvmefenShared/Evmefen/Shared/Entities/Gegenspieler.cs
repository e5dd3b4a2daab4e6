/*
 * Data contract for an opposing team, holding its match plan, team info and player list; the
 * constructor fills each with an empty instance, so none starts null when built that way.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    [Serializable]
    public class Gegenspieler
    {
        public Gegenspieler()
        {
            this.TeamInfo = new TeamInfo();
            this.Fussballspieler = new List<Fussballspieler>();
            this.Matchplan = new Matchplan();
        }

        [DataMember]
        public Matchplan Matchplan { get; set; }

        [DataMember]
        public TeamInfo TeamInfo { get; set; }

        [DataMember]
        public List<Fussballspieler> Fussballspieler { get; set; }
    }
}

/*
 * Player-ability item holding effect strength per ability level, an ability kind, and lists of
 * positions, special-action types and game system names used according to that kind. HasError
 * first checks that the levels run from 1 without gaps. It then checks that the list belonging to
 * the kind is not empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class Spielerfaehigkeit : Item
    {
        public Spielerfaehigkeit()
        {
            EffektstaerkeProFaehigkeitslevel = new Dictionary<int, FaehigkeitsLevel>();
            Position = new List<Fussballspielerposition>();
            SpezialaktionTyp = new List<KnowHow>();
            Spielsysteme = new List<string>();
        }

        [DataMember]
        public Dictionary<int, FaehigkeitsLevel> EffektstaerkeProFaehigkeitslevel { get; set; }

        [DataMember]
        public Fähigkeitstyp Typ { get; set; }

        [DataMember]
        public List<Fussballspielerposition> Position { get; set; }

        [DataMember]
        public List<KnowHow> SpezialaktionTyp { get; set; }

        [DataMember]
        public List<string> Spielsysteme { get; set; }

        public override EntityType Type
        {
            get { return EntityType.Spielerfaehigkeit; }
        }

        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // With no entries, DefaultIfEmpty gives 1, so an empty dictionary fails on level 1.
            // Keys {1, 2, 4} give a maximum of 4 and report level 3 as missing. Keys of 0 or below
            // are never required or checked.
            int maxFaehigkeitsLevel = EffektstaerkeProFaehigkeitslevel.Keys.DefaultIfEmpty(1).Max();
            for (int i = 1; i <= maxFaehigkeitsLevel; i++)
            {
                if (!EffektstaerkeProFaehigkeitslevel.ContainsKey(i))
                {
                    return string.Format("Es fehlt die Effekstaerke für Level {0}.", i);
                }
            }

            // Each kind needs only its own list filled. Any Typ value outside the three handled
            // cases is refused.
            switch (Typ)
            {
                case Fähigkeitstyp.Mitspieler:
                    if (Position.Count == 0) return "Es muss eine Position angegeben werden.";
                    break;
                case Fähigkeitstyp.SichSelbst:
                    if (Spielsysteme.Count == 0) return "Es muss eine Position angegeben werden.";
                    break;
                case Fähigkeitstyp.Spezialaktionen:
                    if (SpezialaktionTyp.Count == 0) return "Es muss eine Position angegeben werden.";
                    break;
                default:
                    return "Typ ist ungültig.";
            }


            return base.HasError(datapackageErrorHandling);

        }
    }
}

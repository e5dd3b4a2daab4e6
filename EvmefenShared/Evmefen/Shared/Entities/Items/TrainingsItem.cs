/*
 * Training item holding its type, duration, freshness cost, minimum player strength and a standard
 * effect, plus lists of random effects, target positions, team-part changes and ability names. It
 * adds no validation, so HasError gives the base result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class TrainingsItem : Item
    {
        /// <summary>
        /// The lists start empty only for objects built with new. DataContractSerializer does not
        /// run constructors, so deserialized lists depend on the data.
        /// </summary>
        public TrainingsItem()
        {
            Zufallseffekt = new List<string>();
            Positionen = new List<TrainingsitemPosition>();
            Mannschaftsteile = new List<TrainingsitemMannschaftsteil>();
            Spielerfaehigkeit = new List<string>();
        }

        [DataMember]
        public TrainingsitemTyp Typ { get; set; }

        [DataMember]
        public EntityTimeSpan Dauer { get; set; }

        [DataMember]
        public int FrischeKosten { get; set; }

        [DataMember]
        public int Mindestspielerstaerke { get; set; }

        [DataMember]
        public int Standardeffekt { get; set; }

        [DataMember]
        public List<string> Zufallseffekt { get; set; }

        [DataMember]
        public int BeliebigePosition { get; set; }

        [DataMember]
        public List<TrainingsitemPosition> Positionen { get; set; }

        [DataMember]
        public List<TrainingsitemMannschaftsteil> Mannschaftsteile { get; set; }

        [DataMember]
        public List<string> Spielerfaehigkeit { get; set; }

        public override EntityType Type
        {
            get { return EntityType.TrainingsItem; }
        }
    }
}

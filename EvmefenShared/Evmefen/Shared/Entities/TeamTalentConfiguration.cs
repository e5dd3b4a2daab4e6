/*
 * Team generation settings for one talent level: how many players get it and their starting age
 * range.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TeamTalentConfiguration
    {
        public TeamTalentConfiguration()
        {

        }

        [DataMember]
        public FussballspielerTalentStufe Talent { get; set; }

        [DataMember]
        public MinMaxValue Anzahl { get; set; }

        [DataMember]
        public MinMaxValue StartAlter { get; set; }

        /// <summary>
        /// Validates only Anzahl, returning a message when Min exceeds Max. StartAlter is not
        /// checked.
        /// </summary>
        public string HasError()
        {
            if (Anzahl.Min > Anzahl.Max)
            {
                return $"Teamgenerierung Talente sind falsch Anzahl.Min > Anzahl.Max";
            }

            return string.Empty;
        }
    }
}

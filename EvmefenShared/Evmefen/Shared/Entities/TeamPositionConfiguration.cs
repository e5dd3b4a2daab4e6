/*
 * Team generation settings for one position: how many players to create and their minimum talent.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TeamPositionConfiguration
    {
        public TeamPositionConfiguration()
        {

        }

        [DataMember]
        public MinMaxValue Anzahl { get; set; }

        [DataMember]
        public FussballspielerTalentStufe MinTalent { get; set; }

        /// <summary>
        /// Reports an error only when Anzahl.Min exceeds Anzahl.Max. Equal bounds pass and return
        /// an empty string.
        /// </summary>
        public string HasError()
        {
            if (Anzahl.Min > Anzahl.Max)
            {
                return "Teamgenerierung Spieleranzahl ist falsch Anzahl.Min > Anzahl.Max";
            }

            return string.Empty;
        }
    }
}

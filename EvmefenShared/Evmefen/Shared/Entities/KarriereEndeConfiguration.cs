/*
 * Career-end settings: a Min/Max range plus an extension duration and cost. HasError returns the
 * first problem as a message, or an empty string if there is none.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class KarriereEndeConfiguration
    {
        public KarriereEndeConfiguration()
        {

        }

        [DataMember]
        public MinMaxValue KarriereEnde { get; set; }

        [DataMember]
        public int VerlaengerungsDauer { get; set; }

        [DataMember]
        public int VerlaengerungsKosten { get; set; }

        public string HasError()
        {
            // KarriereEnde must be set before this runs, because the constructor leaves it null.
            // Min must be strictly less than Max, so equal values are rejected.
            if (KarriereEnde.Min >= KarriereEnde.Max)
            {
                return $"SpieleralterungState, KarriereEnde Min: {KarriereEnde.Min} >= KarriereEnde Max: {KarriereEnde.Max}";
            }
            // Only the value zero is rejected for the duration and the cost.
            if (VerlaengerungsDauer == 0)
            {
                return $"SpieleralterungState, KarriereEnde VerlaengerungsDauer = 0 ist unzulässig";
            }
            if (VerlaengerungsKosten == 0)
            {
                return $"SpieleralterungState, KarriereEnde VerlaengerungsKosten = 0 ist unzulässig";
            }

            return string.Empty;
        }
    }
}

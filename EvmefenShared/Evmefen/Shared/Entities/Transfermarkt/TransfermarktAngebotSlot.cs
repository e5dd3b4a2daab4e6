/*
 * Configures one offer slot of the transfer market building: the building levels it appears at,
 * the currency it is priced in, allowed strength and age ranges, and weightings for positions and
 * talent levels. The constructor gives every list, range and dictionary a fresh empty instance.
 * HasError checks only that both ranges keep Min at or below Max.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    public class TransfermarktAngebotSlot
    {
        public TransfermarktAngebotSlot()
        {
            AvailableInSlotstufen = new List<int>();

            StaerkeIntervall = new MinMaxValue();
            AlterIntervall = new MinMaxValue();

            PositionsGewichtung = new Dictionary<Fussballspielerposition, int>();
            TalentGewichtung = new Dictionary<FussballspielerTalentStufe, int>();
        }

        [DataMember]
        public bool KaderlimitIgnorieren { get; set; }

        [DataMember]
        public ResourceType ResourceType { get; set; }

        [DataMember]
        public List<int> AvailableInSlotstufen { get; set; }

        [DataMember]
        public MinMaxValue StaerkeIntervall { get; set; }

        [DataMember]
        public MinMaxValue AlterIntervall { get; set; }

        [DataMember]
        public Dictionary<Fussballspielerposition, int> PositionsGewichtung { get; set; }

        [DataMember]
        public Dictionary<FussballspielerTalentStufe, int> TalentGewichtung { get; set; }

        public String HasError(List<FussballspielerTalent> talents)
        {
            // Strength is checked before age, so only the first failing range is reported. Equal
            // Min and Max pass, and an empty string means no error.
            if (StaerkeIntervall.Min > StaerkeIntervall.Max)
            {
                return "Staerke Gewichtung overlapping limits";
            }
            else if (AlterIntervall.Min > AlterIntervall.Max)
            {
                return "Alter Gewichtung overlapping limits";
            }

            return String.Empty;
        }
    }
}

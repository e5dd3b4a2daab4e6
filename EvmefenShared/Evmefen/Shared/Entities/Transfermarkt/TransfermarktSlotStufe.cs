/*
 * Describes one level of the transfer market: the highest player strength and talent its offers
 * may have, and the Resource price for a new offer. HasError limits MaxStaerke by the talents'
 * upgrade tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    [Serializable()]
    [DataContract()]
    public class TransfermarktSlotStufe
    {
        [DataMember]
        public int MaxStaerke { get; set; }

        [DataMember]
        public FussballspielerTalentStufe MaxTalent { get; set; }

        [DataMember]
        public Resource PreisNeuesAngebot { get; set; }

        public String HasError(List<FussballspielerTalent> talente)
        {
            // The highest upgrade key across all talents, plus one, is the largest allowed
            // MaxStaerke. A highest key of 9 allows up to 10 and rejects 11.
            var maxFussballspielerStaerke = talente.Max(x => x.FussballspielerAufwertung.Max(y => y.Key));
            if (MaxStaerke > maxFussballspielerStaerke + 1)
            {
                return String.Format("Die MaxStaerke {0} bei der TransfermarktSlotStufe ist größer als die MaxStaerke der Fussballspieler: {1}", MaxStaerke, maxFussballspielerStaerke + 1);
            }
            return String.Empty;
        }
    }
}

/*
 * League reward settings with one lootbox reference each for promotion, staying up and relegation.
 * GetLootboxRef picks the reference for a reward type. HasError requires all three references to
 * be set and to match the UniqueId of a LootboxRef in the data package being validated.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Ligasystem
{
    [Serializable]
    [DataContract]
    public class LigaBelohnungKonfiguration : IErrorHandling
    {
        [DataMember]
        public string AufstiegBelohnungLootboxRef { get; set; }
        [DataMember]
        public string KlassenerhaltBelohnungLootboxRef { get; set; }
        [DataMember]
        public string AbstiegBelohnungLootboxRef { get; set; }

        /// <summary>
        /// Only the three league reward types map to a reference. Any other BelohnungsTyp gives an
        /// empty string, and an unset reference comes back as null.
        /// </summary>
        public string GetLootboxRef(BelohnungsTyp belohnung)
        {
            switch (belohnung)
            {
                case BelohnungsTyp.LigaAbstieg:
                    return AbstiegBelohnungLootboxRef;
                case BelohnungsTyp.LigaAufstieg:
                    return AufstiegBelohnungLootboxRef;
                case BelohnungsTyp.LigaKlassenerhalt:
                    return KlassenerhaltBelohnungLootboxRef;
            }

            return string.Empty;
        }

        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (string.IsNullOrEmpty(AufstiegBelohnungLootboxRef) ||
                string.IsNullOrEmpty(KlassenerhaltBelohnungLootboxRef) ||
                string.IsNullOrEmpty(AbstiegBelohnungLootboxRef))
                return "LigaBelohnungsKonfiguration muss Lootboxen definiert haben.";

            // References are compared to UniqueId with ordinal, case-sensitive Equals, so a
            // LootboxRef with Id 7 is found only by the exact text "LootboxRef_7". Promotion,
            // staying up and relegation are checked in that order.
            if (!datapackageErrorHandling.DataPackage.LootboxRef.Any(x => x.UniqueId.Equals(AufstiegBelohnungLootboxRef)))
                return "LigaBelohnungsKonfiguration: AufsteigBelohnung Lootbox existiert nicht.";

            if (!datapackageErrorHandling.DataPackage.LootboxRef.Any(x => x.UniqueId.Equals(KlassenerhaltBelohnungLootboxRef)))
                return "LigaBelohnungsKonfiguration: KlassenerhaltBelohnung Lootbox existiert nicht.";

            if (!datapackageErrorHandling.DataPackage.LootboxRef.Any(x => x.UniqueId.Equals(AbstiegBelohnungLootboxRef)))
                return "LigaBelohnungsKonfiguration: AbstiegBelohnung Lootbox existiert nicht.";

            return string.Empty;
        }
    }
}

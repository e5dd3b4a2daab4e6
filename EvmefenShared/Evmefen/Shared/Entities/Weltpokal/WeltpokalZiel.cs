/*
 * Describes one point goal in a Stufe: the points needed, a reward lootbox reference and the
 * effects, such as promotion or staying, that reaching it triggers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Weltpokal
{
    [Serializable]
    [DataContract]
    public class WeltpokalZiel
    {
        public WeltpokalZiel()
        {
            Effekte = new List<WeltpokalEffekt>();
        }

        [DataMember]
        public int AnzahlPunkte { get; set; }

        [DataMember]
        public String BelohnungLootboxRef { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public List<WeltpokalEffekt> Effekte { get; set; }

        /// <summary>
        /// Valid only when some `LootboxRef` in the data package has a `UniqueId` equal to
        /// `BelohnungLootboxRef`; any other value produces the message.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            if (!datapackageErrorHandling.DataPackage.LootboxRef.Exists((x) => x.UniqueId == BelohnungLootboxRef))
                return String.Format("BelohnungLootboxRef doesn't exists under the LootboxRefs: {0}", BelohnungLootboxRef);

            return string.Empty;
        }
    }
}

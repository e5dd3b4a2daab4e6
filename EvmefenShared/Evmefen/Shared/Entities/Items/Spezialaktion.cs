/*
 * Special-action item made of integer tuning values for strength bonuses, injury and card chances,
 * plus a know-how type and the player positions allowed to use it. Only HasError has logic. It
 * checks the position list first, then the use flags, and returns the first message that applies
 * or the base result.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    [Serializable]
    [DataContract]
    public class Spezialaktion : Item
    {
        public Spezialaktion()
        {
            // The list starts empty, which HasError rejects, so at least one position must be
            // added before the item validates.
            Benutzbar = new List<Fussballspielerposition>();
        }

        public override EntityType Type
        {
            get { return EntityType.Spezialaktion; }
        }

        [DataMember]
        public KnowHow Typ { get; set; }

        [DataMember]
        public int AufladungProSpiel { get; set; }

        [DataMember]
        public bool VerwendungAngriff { get; set; }

        [DataMember]
        public bool VerwendungVerteidigung { get; set; }

        [DataMember]
        public int EigeneVerlezungschance { get; set; }

        [DataMember]
        public int GegnerischeVerlezungschance { get; set; }

        [DataMember]
        public int StaerkebonusVorteil { get; set; }

        [DataMember]
        public int StaerkebonusNachteil { get; set; }

        [DataMember]
        public int StaerkebonusGleichstand { get; set; }

        [DataMember]
        public int StaerkebonusLeer { get; set; }

        [DataMember]
        public int ExtrabonusFuehrung { get; set; }

        [DataMember]
        public int ExtrabonusGleichstand { get; set; }

        [DataMember]
        public int ExtrabonusRueckstand { get; set; }

        [DataMember]
        public int EigeneChanceGelb { get; set; }

        [DataMember]
        public int EigeneChanceRot { get; set; }

        [DataMember]
        public int GegnerischeChanceGelb { get; set; }

        [DataMember]
        public int GegnerischeChanceRot { get; set; }

        [DataMember]
        public List<Fussballspielerposition> Benutzbar { get; set; }

        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // A null list and an empty list fail in the same way.
            if (Benutzbar == null || Benutzbar.Count == 0)
            {
                return "Es muss fuer eine Fussballspielerposition benutzbar sein.";
            }
            // Holds the positions seen so far. A list such as [A, B, A] returns the message for A
            // on its third entry, before the use flags are looked at.
            var checkList = new List<Fussballspielerposition>();
            foreach (Fussballspielerposition pos in Benutzbar)
            {
                if (checkList.Contains(pos))
                {
                    return string.Format("Position {0} ist doppelt vorhanden.", pos);
                }
                checkList.Add(pos);
            }

            // Either flag or both may be set; only the case with neither set is refused.
            if (!VerwendungAngriff && !VerwendungVerteidigung)
            {
                return "Es muss Verwendung von Angriff oder/und Verteidigung ausgewaehlt sein.";
            }

            return base.HasError(datapackageErrorHandling);
        }
    }
}

/*
 * Defines the transfer market building: one TransfermarktSlotStufe per building level in Stufen,
 * and a pool of offer slots in Angebote, each tagged with the 1-based levels at which it is
 * available. The lookup methods filter Angebote by that level list and map a level to Stufen by
 * subtracting one. HasError validates in a fixed order: base building, level counts, per-level
 * slot counts, slot level tags, each level, then each slot. It returns the first message found, or
 * an empty string.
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
    public class TransfermarktGebaeude : Gebaeude
    {
        public TransfermarktGebaeude()
        {
            Stufen = new List<TransfermarktSlotStufe>();
            Angebote = new List<TransfermarktAngebotSlot>();
        }

        public override GebaeudeTyp GebaeudeTyp
        {
            get { return GebaeudeTyp.Transfermarkt; }
        }

        [DataMember]
        public EntityTimeSpan AngebotCooldown { get; set; }

        [DataMember]
        public List<TransfermarktSlotStufe> Stufen { get; set; }

        [DataMember]
        public List<TransfermarktAngebotSlot> Angebote { get; set; }

        /// <summary>
        /// Gibt die Stufe des Gebaeudes an der Stelle des Stufen-Arrays zurueck
        /// </summary>
        /// <param name="gebaeudeStufe">Die Stufe (als Position im Array)</param>
        /// <returns></returns>
        public TransfermarktSlotStufe GetStufeFromGebaeudeStufe(int gebaeudeStufe)
        {
            // Levels are 1-based, so level 1 maps to Stufen[0]. Level 0, negative levels and
            // levels past the end yield null.
            int index = gebaeudeStufe - 1;
            return (Stufen.Count <= index || index < 0) ? null : Stufen[index];
        }

        public TransfermarktAngebotSlot GetSlotAngebot(int stufe, int slotIndex)
        {
            var list = Angebote.Where(x => x.AvailableInSlotstufen.Contains(stufe)).ToList();
            // slotIndex counts only the slots available at that level, in Angebote order. If only
            // Angebote[0] and Angebote[2] list level 2, GetSlotAngebot(2, 1) returns Angebote[2],
            // and an index of 2 or more returns null.
            return (slotIndex >= list.Count) ? null : list[slotIndex];
        }

        public int GetMaxAvailableSlots()
        {
            var max = 0;

            // Walks levels 1 through Stufen.Count and keeps the largest number of slots any single
            // level offers. With no levels it returns 0.
            for (int stufe = 1; stufe - 1 < Stufen.Count; ++stufe)
            {
                max = Math.Max(Angebote.Where(x => x.AvailableInSlotstufen.Contains(stufe)).Count(), max);
            }

            return max;
        }

        /// <summary>
        /// Gibt die aktuellen Slot-Angebote einer Stufe zurueck.
        /// </summary>
        /// <param name="stufe">Die Stufe des Transfermarkts</param>
        /// <returns></returns>
        public List<TransfermarktAngebotSlot> GetSlotAngebote(int stufe)
        {
            var list = Angebote.Where(x => x.AvailableInSlotstufen.Contains(stufe));
            return list.ToList();
        }

        /// <summary>
        /// Gibt die Anzahl der Slot-Angebote einer Gebaeudestufe zurueck.
        /// </summary>
        /// <param name="gebaeudeStufe">Die Stufe des Transfermarkts</param>
        /// <returns></returns>
        public int GetSlotCountFromGebaeudeStufe(int gebaeudeStufe)
        {
            return Angebote.Where(x => x.AvailableInSlotstufen.Contains(gebaeudeStufe)).Count();
        }

        /// <summary>
        /// Gibt den MaxStaerke Bonus fuer die Gebaeudestufe gegenueber der vorherigen Stufe zurueck.
        /// </summary>
        /// <param name="gebaeudeStufe">Current Gebaeudestufe</param>
        /// <returns></returns>
        public int? GetMaxStaerkeBonusForStufe(int gebaeudeStufe)
        {
            // index is the previous level here, not an array position. For level 1 there is no
            // level 0, so the full MaxStaerke of level 1 is returned.
            int index = gebaeudeStufe - 1;
            if (index < 0)
            {
                return GetStufeFromGebaeudeStufe(gebaeudeStufe)?.MaxStaerke;
            }
            if (GetStufeFromGebaeudeStufe(index) == null)
            {
                return GetStufeFromGebaeudeStufe(gebaeudeStufe)?.MaxStaerke;
            }

            // For example, level 3 with MaxStaerke 14 after level 2 with 10 yields 4. If the
            // current level does not exist, the ?. operators make the result null.
            return GetStufeFromGebaeudeStufe(gebaeudeStufe)?.MaxStaerke - GetStufeFromGebaeudeStufe(index)?.MaxStaerke;
        }

        public override String HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            var error = base.HasError(datapackageErrorHandling);
            if (!String.IsNullOrEmpty(error))
            {
                return error;
            }

            // Every building level in the base class needs exactly one matching slot level in
            // Stufen.
            if (Stufen.Count != GebaeudeStufen.Count)
            {
                return "Slotstufen and Gebäudestufen are not matching";
            }

            // Each building level must offer between 1 and 6 slots and at least as many as the
            // level before it, so slot counts never shrink as the building grows.
            for (int gebaeudeStufeIndex = 1; gebaeudeStufeIndex <= GebaeudeStufen.Count; ++gebaeudeStufeIndex)
            {
                var availableAngebotSlots = Angebote.Count(x => x.AvailableInSlotstufen.Contains(gebaeudeStufeIndex));
                if (availableAngebotSlots == 0)
                {
                    return "Please assign at least one Angebotslot per Stufe";
                }

                if (availableAngebotSlots > 6)
                {
                    return "Too many Angebote Slots assigned, maximum limit is 6, please reduce. Gebäudestufe" + gebaeudeStufeIndex;
                }

                var vorherigeStufe = gebaeudeStufeIndex - 1;
                if (vorherigeStufe >= 1)
                {
                    var availableAngebotSlotsVorherige = Angebote.Count(x => x.AvailableInSlotstufen.Contains(vorherigeStufe));
                    if (availableAngebotSlotsVorherige > availableAngebotSlots)
                    {
                        return "Please ensure every new Transfermarkt Gebäudestufe at least adds new Angebots Slot. Gebäudestufe" + gebaeudeStufeIndex;
                    }
                }
            }

            for (int i = 0; i < Angebote.Count; i++)
            {
                var angebot = Angebote[i];

                for (int j = 0; j < angebot.AvailableInSlotstufen.Count; j++)
                {
                    int slotstufe = angebot.AvailableInSlotstufen[j];
                    // A slot tagged with level 0 or with a level above Stufen.Count could never be
                    // selected by the 1-based lookups.
                    if (slotstufe == 0)
                    {
                        return "Stufe 0 in AvailableInSlotstufen is not allowed";
                    }
                    if (slotstufe > Stufen.Count)
                    {
                        return "Angebot does not match to any Gebäudestufe, Angebot Index " + i + " Angebot Stufe " + slotstufe;
                    }
                }
            }

            foreach (var stufe in Stufen)
            {
                // Each level's MaxStaerke is checked against the strength range defined by the
                // DataPackage's talents.
                error = stufe.HasError(datapackageErrorHandling.DataPackage.FussballspielerTalente);
                if (!String.IsNullOrEmpty(error))
                {
                    return error;
                }
            }

            for (int i = 0; i < Angebote.Count; i++)
            {
                var angebot = Angebote[i];
                var error2 = angebot.HasError(datapackageErrorHandling.DataPackage.FussballspielerTalente);
                if (error2 != String.Empty)
                {
                    return error2;
                }
            }

            return String.Empty;
        }
    }
}

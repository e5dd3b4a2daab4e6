/*
 * A team's match plan: the lineup mapping positions to player ids, the chosen system id, and
 * offensive and defensive tactic items keyed by slot index. Guid.Empty in the lineup marks a
 * vacant position. The counting and goalkeeper checks treat it as empty, and removing a player
 * writes it instead of deleting the key. The tactic helpers pick one of the two slot dictionaries
 * based on a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class Matchplan
    {
        public Matchplan()
        {
            Aufstellung = new Dictionary<Fussballspielerposition, Guid>();
            TaktikItemOffensiv = new Dictionary<int, long>();
            TaktikItemDefensiv = new Dictionary<int, long>();
        }

        [DataMember]
        public Dictionary<Fussballspielerposition, Guid> Aufstellung { get; set; }

        [DataMember]
        public long SpielsystemId { get; set; }

        [DataMember]
        public Dictionary<int, long> TaktikItemOffensiv { get; set; }

        [DataMember]
        public Dictionary<int, long> TaktikItemDefensiv { get; set; }

        /// <summary>
        /// Returns a new list copied from the slot values, so changing the list does not affect the
        /// plan.
        /// </summary>
        public List<long> GetTaktikItems(bool isOffensive)
        {
            return GetTaktikItemSlots(isOffensive).Values.ToList();
        }

        /// <summary>
        /// Returns the live dictionary, so any change a caller makes alters the plan directly.
        /// </summary>
        public Dictionary<int, long> GetTaktikItemSlots(bool isOffensive)
        {
            if (isOffensive)
            {
                return TaktikItemOffensiv;
            }
            else
            {
                return TaktikItemDefensiv;
            }
        }

        /// <summary>
        /// Returns the id that was previously in the slot, or 0 when the slot was new. For example,
        /// setting slot 2 to 7 after it held 5 returns 5. From the return value alone, a slot that
        /// held 0 cannot be told apart from a new slot.
        /// </summary>
        public long SetTaktikItem(bool isOffensive, int slotIndex, long taktikItemId)
        {
            if (isOffensive)
            {
                if (!TaktikItemOffensiv.ContainsKey(slotIndex))
                {
                    TaktikItemOffensiv.Add(slotIndex, taktikItemId);

                    return 0;
                }
                else
                {
                    var temp = TaktikItemOffensiv[slotIndex];
                    TaktikItemOffensiv[slotIndex] = taktikItemId;

                    return temp;
                }
            }
            else
            {
                if (!TaktikItemDefensiv.ContainsKey(slotIndex))
                {
                    TaktikItemDefensiv.Add(slotIndex, taktikItemId);

                    return 0;
                }
                else
                {
                    var temp = TaktikItemDefensiv[slotIndex];
                    TaktikItemDefensiv[slotIndex] = taktikItemId;

                    return temp;
                }
            }
        }

        public void ResetTaktikItems()
        {
            TaktikItemOffensiv.Clear();
            TaktikItemDefensiv.Clear();
        }

        /// <summary>
        /// True only if the TW key exists and holds a non-empty id.
        /// </summary>
        public bool IsTwInAufstellung()
        {
            return Aufstellung.ContainsKey(Fussballspielerposition.TW) &&
                   Aufstellung[Fussballspielerposition.TW] != Guid.Empty;
        }

        /// <summary>
        /// Counts only positions with a non-empty id, so vacated keys are not included.
        /// </summary>
        public int CountAufstellung()
        {
            return Aufstellung.Values.Count(x => x != Guid.Empty);
        }

        /// <summary>
        /// Vacates only the first position, in enumeration order, that holds the id, by setting it
        /// to Guid.Empty. The key remains in the lineup.
        /// </summary>
        public void RemoveFussballspieler(Guid fussballspielerId)
        {
            if (!Aufstellung.ContainsValue(fussballspielerId))
                return;

            var pos = Aufstellung.First(x => x.Value == fussballspielerId).Key;
            Aufstellung[pos] = Guid.Empty;
        }

        /// <summary>
        /// Returns true as soon as any given id appears in the lineup, and false for an empty list.
        /// Passing Guid.Empty matches any vacated position.
        /// </summary>
        public bool ContainsFussballspieler(List<Guid> fussballspieler)
        {
            foreach (var f in fussballspieler)
            {
                if (Aufstellung.ContainsValue(f))
                    return true;
            }

            return false;
        }
    }
}

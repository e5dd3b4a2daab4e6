/*
 * Records which tactic item slot indices are unlocked, with separate lists for offensive and
 * defensive slots.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TaktikItemSlotsAvailability
    {
        public TaktikItemSlotsAvailability()
        {
            TaktikItemSlotsOffensiv = new List<int>();
            TaktikItemSlotsDefensiv = new List<int>();
        }

        [DataMember]
        public List<int> TaktikItemSlotsOffensiv { get; set; }

        [DataMember]
        public List<int> TaktikItemSlotsDefensiv { get; set; }

        /// <summary>
        /// Adds only indices not already present, so repeated unlocks leave no duplicates. For
        /// example, making 2 and 3 available when 2 is already listed appends just 3.
        /// </summary>
        public void MakeSlotAvailable(bool isOffensive, List<int> slotsToMakeAvailable)
        {
            List<int> availabileSlots = GetTaktikItemSlots(isOffensive);
            foreach(int slot in slotsToMakeAvailable)
            {
                if (!availabileSlots.Contains(slot))
                    availabileSlots.Add(slot);
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, which is why MakeSlotAvailable can add to it
        /// directly.
        /// </summary>
        public List<int> GetTaktikItemSlots(bool isOffensive)
        {
            if (isOffensive)
            {
                return TaktikItemSlotsOffensiv;
            }
            else
            {
                return TaktikItemSlotsDefensiv;
            }
        }

        public bool IsAvailable(bool isOffensive, int index)
        {
            List<int> availabileSlots = GetTaktikItemSlots(isOffensive);
            return availabileSlots.Contains(index);
        }
    }
}

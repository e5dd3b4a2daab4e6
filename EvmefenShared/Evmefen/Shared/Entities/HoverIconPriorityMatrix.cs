/*
 * Base class for hover icon matrices: each subclass supplies a list of state-to-icon dictionaries
 * for one state enum, and this class ranks their entries, decides which buildings a matrix covers
 * and validates the setup. A matrix covers a building either as a default for every id or through
 * an explicit list of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmefen.Shared.Entities
{
    public abstract class HoverIconPriorityMatrix
    {
        public abstract bool CanHandleHoverIconState(Enum state, string uniqueId);

        public abstract HoverIconResult? GetIconPriority(Enum state);

        public List<string> MapToGebaeude { get; set; }

        public bool UseAsDefault { get; set; }

        /// <summary>
        /// Rejects setting both UseAsDefault and a non-empty MapToGebaeude, then requires every
        /// dictionary to hold exactly as many keys as Enum.GetValues returns for T; a null
        /// priorities list throws when Count is read.
        /// </summary>
        public string HasError<T>(List<Dictionary<T, HoverIconTyp>> priorities)
        {
            if (UseAsDefault && MapToGebaeude != null && MapToGebaeude.Count > 0)
            {
                return "HoverIconKonfiguration please use either UseAsDefault or MapToGebaeude, not both";
            }

            Array possibleEnumValues = Enum.GetValues(typeof(T));
            for (int i = 0; i < priorities.Count; i++)
            {
                Dictionary<T, HoverIconTyp> test = priorities[i];
                int count = test.Keys.Count;
                if (possibleEnumValues.Length != count)
                {
                    return "Please assign an Icon to each state of a Building, use 'none' to use no icon, don't be afraid to ask the Developer of your trust";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Walks every key of every dictionary in order, numbering them with one running index
        /// across all dictionaries. Among the keys that FlagsHelper.HasFlag accepts for the state,
        /// the lowest index wins, and that index is returned as PriorityIndex. If the keys at
        /// indices 0 and 2 both pass, the result is index 0 with that entry's icon. When no key
        /// passes, the result is null.
        /// </summary>
        protected HoverIconResult? GetIconPriority<T>(List<Dictionary<T, HoverIconTyp>> priorities, T state)
        {
            int currentPriority = -1;
            HoverIconResult? result = null;
            int globalKeyIndex = 0;
            foreach (Dictionary<T, HoverIconTyp> dictGroup in priorities)
            {
                foreach (KeyValuePair<T, HoverIconTyp> entry in dictGroup)
                {
                    Enum enumeratedValue = entry.Key as Enum;
                    int enumeratedInt = Convert.ToInt32(enumeratedValue);
                    int stateInt = Convert.ToInt32(state);
                    if (enumeratedValue != null && FlagsHelper.HasFlag(stateInt, enumeratedInt))
                    {
                        int indexOfCurrentEntryInPriorityList = globalKeyIndex;
                        // Because globalKeyIndex only grows, this keeps the first match, and later
                        // matches never replace it.
                        if (currentPriority == -1 || indexOfCurrentEntryInPriorityList < currentPriority)
                        {
                            currentPriority = indexOfCurrentEntryInPriorityList;
                            result = new HoverIconResult()
                            {
                                IconTyp = entry.Value,
                                PriorityIndex = currentPriority
                            };
                        }
                    }
                    globalKeyIndex++;
                }
            }

            return result;
        }

        /// <summary>
        /// True for any id when UseAsDefault is set; otherwise the id must appear in MapToGebaeude,
        /// and a null list matches nothing.
        /// </summary>
        protected bool CanSupportBuilding(string uniqueId)
        {
            return UseAsDefault || (MapToGebaeude != null && MapToGebaeude.Contains(uniqueId));
        }
    }
}

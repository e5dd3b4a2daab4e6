/*
 * Holds one position's row of maluses against every Fussballspielerposition, and validates that
 * the row is complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    public class MalusFussballspielerPositionEntry
    {
        /// <summary>
        /// The dictionary is created empty here, so HasErrors reports the first enum position as
        /// missing until entries are added.
        /// </summary>
        public MalusFussballspielerPositionEntry()
        {
            Malusse = new Dictionary<Fussballspielerposition, int>();
        }

        public Dictionary<Fussballspielerposition, int> Malusse { get; set; }

        /// <summary>
        /// Returns the first problem found as a message, or an empty string when every enum value
        /// is present as a key; callers test for an empty result rather than null.
        /// </summary>
        public string HasErrors()
        {
            foreach (Fussballspielerposition position in Enum.GetValues(typeof(Fussballspielerposition)))
            {
                if (!Malusse.ContainsKey(position))
                    return $"{nameof(MalusFussballspielerPositionEntry)}: Doenst contains the {nameof(position)}: {position}";
            }

            foreach (var group in Malusse.GroupBy(x => x.Key))
            {
                if (group.Count() > 1)
                    return $"{nameof(MalusFussballspielerPositionEntry)}: Duplicated entries in the entries of the malus is not allowed! {group.Key}";
            }

            return string.Empty;
        }
    }
}

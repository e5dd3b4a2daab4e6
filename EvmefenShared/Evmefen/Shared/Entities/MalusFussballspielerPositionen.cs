/*
 * Holds a two-level malus table, where an outer position maps to an entry whose dictionary maps a
 * second position to an integer malus. GetMalus reads it with a default of zero. HasError
 * validates the outer keys against the enum and then delegates to each entry's HasErrors,
 * returning the first message found, or an empty string when all checks pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    public class MalusFussballspielerPositionen : IErrorHandling
    {
        public MalusFussballspielerPositionen()
        {
            Malusse = new Dictionary<Fussballspielerposition, MalusFussballspielerPositionEntry>();
        }

        public Dictionary<Fussballspielerposition, MalusFussballspielerPositionEntry> Malusse { get; set; }

        /// <summary>
        /// Looks up Malusse[position1].Malusse[position2]; a missing outer or inner key yields 0
        /// rather than throwing, so an incomplete table silently means no malus.
        /// </summary>
        public int GetMalus(Fussballspielerposition position1, Fussballspielerposition position2)
        {
            if (!Malusse.ContainsKey(position1))
                return 0;

            if (!Malusse[position1].Malusse.ContainsKey(position2))
                return 0;

            return Malusse[position1].Malusse[position2];            
        }

        /// <summary>
        /// Checks run in a fixed order: first every enum value must be an outer key, then each
        /// entry is checked. Only the first failure is returned.
        /// </summary>
        public string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            foreach (Fussballspielerposition position in Enum.GetValues(typeof(Fussballspielerposition)))
            {
                if (Malusse.All(x => x.Key != position))
                    return $"{nameof(MalusFussballspielerPositionen)}: The {nameof(Fussballspielerposition)}: {position} is missing";
            }

            foreach(var group in Malusse.GroupBy(x => x.Key))
            {
                if (group.Count() > 1)
                    return $"{nameof(MalusFussballspielerPositionen)}: The {nameof(Fussballspielerposition)} exists more then once in the list: {group.Key}";
            }

            foreach (var entry in Malusse)
            {
                string hasError = entry.Value.HasErrors();
                // The entry's message is wrapped with the outer key, so a missing inner position
                // can be traced to its row.
                if (!string.IsNullOrEmpty(hasError))
                    return $"The Key: {entry.Key} has an error:{hasError}";
            }

            return string.Empty;
        }
    }
}

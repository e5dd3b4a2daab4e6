/*
 * Maps each Fussballspielerposition to a weighting correction, with validation of completeness.
 */
using System.Collections.Generic;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    public class SpielsystemGewichtungskorrekturConfiguration
    {
        /// <summary>
        /// No constructor creates this dictionary, so it stays null until set, which is the case
        /// HasErrors reports first.
        /// </summary>
        public Dictionary<Fussballspielerposition, int> SpielsystemGewichtunskorrekturEntries { get; set; }

        /// <summary>
        /// Positions without an entry get a correction of 0.
        /// </summary>
        public int GetGewichtungskorrektur(Fussballspielerposition position)
        {
            if (SpielsystemGewichtunskorrekturEntries.ContainsKey(position))
                return SpielsystemGewichtunskorrekturEntries[position];

            return 0;
        }

        /// <summary>
        /// Only checks for null and for having fewer entries than the enum has names. It returns an
        /// empty string when neither applies.
        /// </summary>
        public string HasErrors()
        {
            string result = string.Empty;
            if (SpielsystemGewichtunskorrekturEntries == null)
                result = "SpielsystemGewichtungskorrekturEntries is null.";
            else if (SpielsystemGewichtunskorrekturEntries.Count < System.Enum.GetNames(typeof(Fussballspielerposition)).Length)
                result = "There are entries missing in the Spielsystemgewichtungskorrektur";

            return result;
        }
    }
}

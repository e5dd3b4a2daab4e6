/*
 * Holds the fame thresholds as a list of entries and finds the entry that a given fame value has
 * reached.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{

    [DataContract]
    public class FameKonfiguration
    {
        public FameKonfiguration()
        {
            this.FameConfigurationEntries = new List<FameConfigurationEntry>();
        }

        [DataMember]
        public List<FameConfigurationEntry> FameConfigurationEntries { get; set; }

        /// <summary>
        /// Returns the entry of the highest clublevel that the fame reaches.
        /// </summary>
        public FameConfigurationEntry GetFameConfigurationEntry(int fame)
        {
            // Example: with entries at 0, 100 and 500, fame 250 gives the 100 entry, and a fame
            // below every threshold gives null.
            return this.FameConfigurationEntries.Where(x => x.Fame <= fame).OrderBy(x => x.Fame).LastOrDefault();
        }
    }
}

/*
 * Maps a fame value to a club level and an optional lootbox reference, and checks that reference
 * against a list of known lootbox references.
 */
using Evmefen.Shared.Entities.Items;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{

    [DataContract]
    public class FameConfigurationEntry
    {
        [DataMember]
        public int Fame { get; set; }

        [DataMember]
        public int Clublevel { get; set; }

        [DataMember]
        public string LootboxRef { get; set; }

        public string HasError(List<LootboxRef> lootboxRefs)
        {
            // A null or empty reference counts as valid, and an empty return string means no
            // error.
            if (!string.IsNullOrEmpty(this.LootboxRef))
            {
                // All returns true for an empty list, so any set reference is reported as an error
                // then.
                if (lootboxRefs.All(x => x.UniqueId != this.LootboxRef))
                {
                    return string.Format("The clublevel {0} of FameConfigurationentry has not an existing Lootboxref.", this.Clublevel);
                }
            }
            return string.Empty;
        }
    }
}

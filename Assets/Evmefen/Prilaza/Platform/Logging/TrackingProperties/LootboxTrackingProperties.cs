/*
 * Builds Lootbox_Opened properties from one LootboxContent plus the static context fields. It adds
 * the lootbox's name and rarity if set, the building level if above zero, each item count, and the
 * currency amounts unless DontTrackCurrencies is set.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties of the Lootbox_Opened event. Whoever hands out a lootbox's content sets the lootbox (and the building's level)
    /// beforehand; the next tracked content takes them and clears them.
    /// </summary>
    public class LootboxTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// These static fields are shared process-wide and are read by the next CreateProperties
        /// call.
        /// </summary>
        public static Lootbox Lootbox;
        public static int BuildingLevel;
        public static bool DontTrackAnything;
        public static bool DontTrackCurrencies;

        private readonly LootboxContent content;

        public LootboxTrackingProperties(LootboxContent content)
        {
            this.content = content;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            if (Lootbox != null)
            {
                properties.Add("Lootbox Name", Lootbox.Name);
                properties.Add("Lootbox Rarity", Lootbox.Raritaet.ToString());
            }

            // A level of 0 means that no level was set, so the key is left out.
            if (BuildingLevel > 0)
            {
                properties.Add("Building Level", BuildingLevel);
            }

            foreach (var item in content.Items)
            {
                properties.Add("Item " + item.Key, item.Value);
            }

            if (!DontTrackCurrencies)
            {
                foreach (var currency in content.Currencies)
                {
                    // Currency keys use their ToString name directly.
                    properties.Add(currency.Key.ToString(), currency.Value);
                }
            }

            // The context is reset after use, so a later lootbox that was not set up does not
            // report this one's name, level or currency flag.
            Lootbox = null;
            BuildingLevel = 0;
            DontTrackCurrencies = false;

            return properties;
        }
    }
}

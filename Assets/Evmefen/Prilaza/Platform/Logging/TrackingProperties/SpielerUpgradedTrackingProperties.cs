/*
 * Logs a player upgrade: the player's ID, the full name from its loca variable, and the strength
 * value, which is logged as the new level.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Prilaza.Presentation.Loca.Vars;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class SpielerUpgradedTrackingProperties : BaseTrackingProperties
    {
        private Fussballspieler fussballSpieler;
        public SpielerUpgradedTrackingProperties(Fussballspieler fussballSpieler)
        {
            this.fussballSpieler = fussballSpieler;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            properties.Add("Footballplayer Id", fussballSpieler.Id);
            properties.Add("Footballplayer Name", fussballSpieler.ToFussballspielerFullNameLocaVar().GetValue());
            // The strength is read when the properties are built, so the upgrade must already be
            // applied at that point.
            properties.Add("To level", fussballSpieler.Spielerstaerke);

            return properties;
        }
    }
} 

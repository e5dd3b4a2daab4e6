/*
 * Builds the tracking properties for an upgraded player skill: the player's id, the skill's id and
 * the new skill level. The level is passed in separately rather than read from the skill.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class FaehigkeitUpgradedTrackingProperties : BaseTrackingProperties
    {
        private readonly Fussballspieler fussballspieler;
        private readonly Spielerfaehigkeit faehigkeit;
        private readonly int faehigkeitslevel;

        public FaehigkeitUpgradedTrackingProperties(Fussballspieler fussballspieler, Spielerfaehigkeit faehigkeit, int faehigkeitslevel)
        {
            this.fussballspieler = fussballspieler;
            this.faehigkeit = faehigkeit;
            this.faehigkeitslevel = faehigkeitslevel;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Player Id", fussballspieler.Id);
            properties.Add("Skill Id", faehigkeit.Id);
            // The level comes from the constructor argument, not from the Spielerfaehigkeit
            // object.
            properties.Add("Skill Level", faehigkeitslevel);
            return properties;
        }
    }
}

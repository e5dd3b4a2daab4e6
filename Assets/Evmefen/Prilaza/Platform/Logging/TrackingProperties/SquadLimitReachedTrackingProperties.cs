/*
 * Keeps the squad limit and player count given at construction and reports them as two tracking
 * properties under space-separated English keys.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class SquadlimitReachedTrackingProperties: BaseTrackingProperties
    {
        private readonly int currentSquadlimit;
        private readonly int playerCount;

        public SquadlimitReachedTrackingProperties(int currentSquadlimit, int playerCount)
        {
            this.currentSquadlimit = currentSquadlimit;
            this.playerCount = playerCount;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            // Both values are reported exactly as passed in and are not compared with each other.
            properties.Add("Current Squad Limit", currentSquadlimit);
            properties.Add("Player Count", playerCount);
            return properties;
        }
    }
}

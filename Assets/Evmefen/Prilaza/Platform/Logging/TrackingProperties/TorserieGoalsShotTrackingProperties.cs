/*
 * Stores a goal count given at construction and reports it, unchanged, as the single tracking
 * property Amount of Goals.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class TorserieGoalsShotTrackingProperties:BaseTrackingProperties
    {
        private int goalsShot;

        public TorserieGoalsShotTrackingProperties(int goalsShot)
        {
            this.goalsShot = goalsShot;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("Amount of Goals",goalsShot);

            return dict;
        }
    }
}

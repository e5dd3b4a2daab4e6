/*
 * Wraps the action string of the notification that opened the app into a single "Push Type" entry.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class NotificationAppOpenedTrackingProperties : BaseTrackingProperties
    {
        private readonly string action;

        public NotificationAppOpenedTrackingProperties(string action)
        {
            // The action is stored as given, so a null action is logged as a null value.
            this.action = action;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            properties.Add("Push Type", action);

            return properties;
        }
    }
}

/*
 * Wraps an error message as a single "Error" tracking property. The message is passed through as
 * given, even when it is null.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class ErrorEventTrackingProperties : BaseTrackingProperties
    {
        private readonly string error;

        public ErrorEventTrackingProperties(string error)
        {
            this.error = error;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Error", error);
            return properties;
        }
    }
}

/*
 * Holds a string-to-object property map; Init returns ITrackingProperties, so calls can chain.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public interface ITrackingProperties
    {
        IDictionary<string, object> Properties { get; }

        ITrackingProperties Init();
    }
}

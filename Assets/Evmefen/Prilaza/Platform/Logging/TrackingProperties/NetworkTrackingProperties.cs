/*
 * Reports the device's network status as a single "NetworkConnection" entry, asking the native
 * client for it each time the properties are created.
 */
using System.Collections.Generic;
using Evmefen.Framework.Platform.NativeClient;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class NetworkTrackingProperties : BaseTrackingProperties
    {
        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            var nativeClient = IoC.Get<IPrilazaNativeClient>();

            // The status is read when the dictionary is built, not when the object is constructed.
            var nwState = nativeClient.GetNetworkStatus();

            properties.Add("NetworkConnection", nwState);

            return properties;
        }
    }
}

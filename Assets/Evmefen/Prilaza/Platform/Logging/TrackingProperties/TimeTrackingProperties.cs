/*
 * Reports a measured duration as tracking properties, optionally together with an asset bundle
 * loaded flag and per-command loading times. The one-argument constructor fills only the duration.
 * The three-argument one chains to it and adds the rest. CreateProperties always appends the
 * current network status from the native client.
 */
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Framework.Platform.NativeClient;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class TimeTrackingProperties : BaseTrackingProperties
    {
        private float timeTracker;
        private string timeTrackerPropertieName;

        private bool assetsWasLoaded;
        private string assetsWasLoadedPropertieName;
        private Dictionary<Evmefen.Prilaza.Application.AppStart.AppStartCommand, float> loadingTimes;

        public TimeTrackingProperties(float time)
        {
            timeTracker = time;
            timeTrackerPropertieName  = "Duration";
        }

        public TimeTrackingProperties(float time, bool assetWasLoaded, Dictionary<Evmefen.Prilaza.Application.AppStart.AppStartCommand, float> loadingTimes)
            : this(time)
        {
            assetsWasLoaded = assetWasLoaded;
            assetsWasLoadedPropertieName = "AssetBundleHasLoaded";
            this.loadingTimes = loadingTimes;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var retval = new Dictionary<string, object>();

            retval.Add(timeTrackerPropertieName, timeTracker);

            // Only the three-argument constructor sets this key name, so this check is how the
            // short form leaves out the asset flag.
            if (!string.IsNullOrEmpty(assetsWasLoadedPropertieName))
            {
                retval.Add(assetsWasLoadedPropertieName, assetsWasLoaded);
            }

            if (loadingTimes != null)
            {
                foreach (var pair in loadingTimes)
                {
                    // Each entry is keyed by its command's runtime type name. Dictionary.Add
                    // throws on a repeated key, so each command type may appear only once.
                    retval.Add(pair.Key.GetType().Name, pair.Value);
                }
            }

            var state = IoC.Get<IPrilazaNativeClient>().GetNetworkStatus();
            retval.Add("NetworkConnection", state);
            return retval;
        }
    }
}

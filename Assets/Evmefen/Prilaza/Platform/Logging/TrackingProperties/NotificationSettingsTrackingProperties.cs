/*
 * Turns three push-notification flags into readable text values: the new state, whether the device
 * or the game made the change, and the device's own push state.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class NotificationSettingsTrackingProperties : BaseTrackingProperties
    {
        private readonly bool enabled;
        private readonly bool byDevice;
        private readonly bool deviceState;
        /// <summary>
        /// The defaults describe a change made in the game while the device still allows pushes, so
        /// for that case callers pass only the enabled flag.
        /// </summary>
        public NotificationSettingsTrackingProperties(bool enabled, bool byDevice=false, bool deviceState=true)
        {
            this.enabled = enabled;
            this.byDevice = byDevice;
            this.deviceState = deviceState;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            properties.Add("New Push State", enabled?"Allowed":"Disabled");
            properties.Add("Change Type", byDevice?"Device":"Game");
            properties.Add("Device Push State", deviceState?"Allowed":"Disabled");

            return properties;
        }
    }
}

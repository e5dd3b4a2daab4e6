/*
 * Records which login type failed, as a single tracking property.
 */
using System.Collections.Generic;
using Evmefen.Shared.Authorization;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class LoginFailedTrackingProperties : BaseTrackingProperties
    {
        private readonly LoginType loginType;

        public LoginFailedTrackingProperties(LoginType loginType)
        {
            this.loginType = loginType;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            // The enum is stored by its name string rather than its numeric value.
            properties.Add("Login Type", loginType.ToString());
            return properties;
        }
    }
}

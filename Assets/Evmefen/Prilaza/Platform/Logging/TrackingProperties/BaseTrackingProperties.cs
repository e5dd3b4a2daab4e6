/*
 * Base class for tracking property sets. Subclasses build their dictionary in CreateProperties,
 * and Init must run before Properties is read. Init stores the dictionary and returns this for
 * chaining. If CreateProperties throws, Init logs the error and returns null. Reading Properties
 * before a successful Init logs an error and yields null.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public abstract class BaseTrackingProperties : ITrackingProperties
    {
        IDictionary<String, object> properties;

        public IDictionary<String, object> Properties
        {
            get
            {
                if (properties == null)
                    LogExtensions.LogError(this, String.Format("This {0} was not correctly initialized. Call init before accessing the properties.", this.GetClassName()));

                return properties;
            }
        }

        protected abstract IDictionary<String, object> CreateProperties();

        public ITrackingProperties Init()
        {
            try
            {
                properties = CreateProperties();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(this.GetClassName() + " properties could not be set. Exception: " + e.Message);
                // Callers that chain on Init receive null here. The field stays unset, so a later
                // read of Properties logs an error.
                return null;
            }

            return this;
        }
    }
}

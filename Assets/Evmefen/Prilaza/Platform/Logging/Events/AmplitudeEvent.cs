/*
 * Tracking event whose Name is the text of its enum type. The optional properties stay null when
 * the single-argument constructor is used.
 */
using System;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Prilaza.Platform.Logging.Events
{
    public class AmplitudeEvent : ITrackingEvent
    {
        public AmplitudeEvent(TrackingEvents type)
        {
            Type = type;
            Name = type.ToString();
        }

        public AmplitudeEvent(TrackingEvents type, ITrackingProperties trackingProperties)
            : this(type)
        {
            TrackingProperties = trackingProperties;
        }

        public TrackingEvents Type { get; private set; }

        public String Name { get; private set; }

        public ITrackingProperties TrackingProperties { get; private set; }
    }
}

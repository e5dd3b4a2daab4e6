/*
 * Reports the end of a video ad as tracking properties. It adds the boost type and delivery end
 * status as enum names, the reward text as passed in, and the ad's duration in seconds taken from
 * the ad network event data whenever that value is present.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Framework.Platform.IronSourcePlattform;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class VideoAdFinishedTrackingProperties : BaseTrackingProperties
    {
        
        private VideoAdBoostType boostType;
        private string reward;
        private IronSourceEventData? eventData;
        private VideoAdDeliveryEndStatus deliveryEndStatus;

        public VideoAdFinishedTrackingProperties(VideoAdBoostType type, string reward, IronSourceEventData eventData, VideoAdDeliveryEndStatus deliveryEndStatus)
        {
            this.boostType = type;
            this.reward = reward;
            this.eventData = eventData;
            this.deliveryEndStatus = deliveryEndStatus;
        }
        
        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();
            // Enum values are sent by name through ToString.
            dict.Add("Boost Type", boostType.ToString());
            dict.Add("Reward", reward);
            if(eventData.HasValue)
                EventDataToDictionary(ref dict, eventData.Value);
            dict.Add("Delivery End Status", deliveryEndStatus.ToString());
            return dict;
        }
        
        private void EventDataToDictionary(ref Dictionary<string, object> dictionary, IronSourceEventData eventData)
        {
            // Reported as TotalSeconds, a double that keeps fractions, so an ad of thirty and a
            // half seconds gives 30.5.
            dictionary.Add("Duration", eventData.Duration.TotalSeconds);
        }
    }
}

/*
 * Reports the start of a video ad as three tracking properties: the boost type and delivery start
 * status as enum names, and the reward text as passed in.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Logging.Events;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class VideoAdStartedTrackingProperties : BaseTrackingProperties
    {
        private VideoAdBoostType boostType;
        private string reward;
        private VideoAdDeliveryStartStatus adDeliveryStartStatus;

        public VideoAdStartedTrackingProperties(VideoAdBoostType type, string reward,
            VideoAdDeliveryStartStatus deliveryStartStatus)
        {
            this.boostType = type;
            this.reward = reward;
            this.adDeliveryStartStatus = deliveryStartStatus;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("Boost Type", boostType.ToString());
            // The reward string is added unchanged, so a null reward is reported as a null value.
            dict.Add("Reward", reward);
            dict.Add("Delivery Start Status", adDeliveryStartStatus.ToString());
            return dict;
        }
    }
}

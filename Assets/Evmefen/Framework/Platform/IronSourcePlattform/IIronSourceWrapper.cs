/*
 * Rewarded-video wrapper around the IronSource ad SDK, initialized with a user Guid.
 */
using System;
using Evmefen.Prilaza.Platform.Logging.Events;

namespace Evmefen.Framework.Platform.IronSourcePlattform
{
    public interface IIronSourceWrapper
    {
        void Init(Guid userId);
		/// <summary>
		/// Returns a start status; the done, fail and delivery-fail outcomes are reported through
		/// callbacks that carry IronSourceEventData. The second overload adds a placement string.
		/// </summary>
		VideoAdDeliveryStartStatus ShowRewardedVideo(Action<IronSourceEventData> doneAction, Action<IronSourceEventData> failAction, Action<IronSourceEventData> deliveryFailAction);
	    VideoAdDeliveryStartStatus ShowRewardedVideo(string placement, Action<IronSourceEventData> doneAction, Action<IronSourceEventData> failAction, Action<IronSourceEventData> deliveryFailAction);
    }
}

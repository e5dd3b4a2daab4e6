/*
 * Wraps the IronSource SDK to show one rewarded video ad at a time and report the outcome to
 * caller callbacks. Init subscribes the event handlers once per process. Each ShowRewardedVideo
 * overload goes through InitStartVideo, which stores wrapped callbacks in static actions and
 * starts a fresh currentEventData. The SDK event handlers then fill that shared event data, and
 * the outcome is reported only after both the closed and the rewarded events have arrived, in
 * either order. IsVideoRunning is the static guard that blocks a second ad until one of the
 * wrapped callbacks clears it.
 */
namespace Evmefen.Framework.Platform.IronSourcePlattform
{
	using System;
	using Prilaza.Platform.Logging.Events;
	using UnityEngine;

	public class IronSourceWrapper : IIronSourceWrapper
	{
		/// <summary>
		/// Static, so the SDK is initialized and the handlers subscribed only once, even if several
		/// wrapper instances call Init.
		/// </summary>
		public static bool IsInitialized;
		/// <summary>
		/// These static actions wrap the caller's callbacks. Each clears IsVideoRunning before
		/// forwarding currentEventData, and all three are replaced on every accepted show request.
		/// </summary>
		public static Action DoneAction;
		public static Action FailAction;
		public static Action DeliveryFailAction;
		public static bool IsVideoRunning;
		/// <summary>
		/// IsVideoClosed and IsVideoRewarded are reset when an ad opens, and both must be true
		/// before CheckRewardVideoClosedAndReward reports anything.
		/// </summary>
		public static bool IsVideoClosed;
		public static bool IsVideoRewarded;

		private static readonly string PubSubName = "IronSource";
		private static IronSourceEventData currentEventData;
		/// <summary>
		/// Recorded when the ad opens and used to compute Duration when the reward arrives.
		/// </summary>
		private DateTime videoStartUTC;

		public void Init(Guid userId)
		{
			if( !IsInitialized )
			{
				IsInitialized = true;

				IronSource.Agent.setAdaptersDebug(true);
				IronSource.Agent.setUserId(userId.ToString());
				
				Debug.Log("IronSource: Init");
				IronSource.Agent.init("YOUR_IRONSOURCE_APP_KEY", IronSourceAdUnits.REWARDED_VIDEO);
				IronSource.Agent.reportAppStarted();

				IronSourceConfig.Instance.setClientSideCallbacks(true);
				
				// Add Rewarded Video Events
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnVideoAvailabilityChangedEvent;
				IronSourceEvents.onRewardedVideoAdOpenedEvent += OnRewardedVideoAdOpenedEvent;
				IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosedEvent;
				IronSourceEvents.onRewardedVideoAdStartedEvent += OnVideoStartEvent;
				IronSourceEvents.onRewardedVideoAdEndedEvent += OnVideoEndEvent;
				IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
				IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedVideoShowFailEvent;

				Debug.Log("IronSource: validateIntegration");
				IronSource.Agent.validateIntegration();
			}
		}

		public VideoAdDeliveryStartStatus ShowRewardedVideo(Action<IronSourceEventData> doneAction, Action<IronSourceEventData> failAction, Action<IronSourceEventData> deliveryFailAction)
		{
			if (InitStartVideo(doneAction, failAction, deliveryFailAction))
			{
				if (IronSource.Agent.isRewardedVideoAvailable())
				{
					Debug.Log("IronSource: ShowRewardVideo");
					IronSource.Agent.showRewardedVideo();
					IsVideoRunning = true;
                    return VideoAdDeliveryStartStatus.Success;
				}
                else
                {
                    Debug.Log("IronSource: No Video awailable.");
                    // FailAction is the wrapper InitStartVideo just installed, so the caller's
                    // failAction receives the new, empty event data.
                    FailAction.Invoke();
                    return VideoAdDeliveryStartStatus.NoVideoAvailable;
				}
			}
			else
			{
				Debug.Log("IronSource: Video still running.");
				// Calls the caller's callback directly instead of FailAction, which leaves the
				// running ad's static callbacks untouched.
				failAction(new IronSourceEventData());
				return VideoAdDeliveryStartStatus.VideoStillRunning;
			}
		}

		/// <summary>
		/// Same flow as the overload above, but shows the ad for the given placement and adds the
		/// placement to each log line.
		/// </summary>
		public VideoAdDeliveryStartStatus ShowRewardedVideo(string placement, Action<IronSourceEventData> doneAction, Action<IronSourceEventData> failAction, Action<IronSourceEventData> deliveryFailAction)
		{
			if (InitStartVideo(doneAction, failAction, deliveryFailAction))
			{
				if (IronSource.Agent.isRewardedVideoAvailable())
				{
					Debug.Log("IronSource: ShowRewardVideo with placement: " + placement);
                    IronSource.Agent.showRewardedVideo(placement);
					IsVideoRunning = true;
                    return VideoAdDeliveryStartStatus.Success;
				}
				else
				{
					Debug.Log("IronSource: No Video available. placement: " + placement);
					FailAction.Invoke();
					return VideoAdDeliveryStartStatus.NoVideoAvailable;
				}
			}
			else
			{
				Debug.Log("IronSource: Video still running. placement: " + placement);
				failAction(new IronSourceEventData());
				return VideoAdDeliveryStartStatus.VideoStillRunning;
			}
		}

		/// <summary>
		/// While an ad runs, returns false and changes no state. Otherwise it replaces all three
		/// static actions and the event data, so callbacks from an earlier ad are dropped.
		/// </summary>
		private static bool InitStartVideo(Action<IronSourceEventData> doneAction, Action<IronSourceEventData> failAction, Action<IronSourceEventData> deliveryFailAction)
		{
			if (IsVideoRunning)
			{
				Debug.Log("IronSource: Video is running!");
				return false;
			}
			else
			{
				currentEventData = new IronSourceEventData();
                FailAction = () =>
                {
                    IsVideoRunning = false;
                    failAction(currentEventData);
                };
				DoneAction = () =>
				{
					IsVideoRunning = false;
					doneAction(currentEventData);
				};
				DeliveryFailAction = () =>
				{
					IsVideoRunning = false;
					deliveryFailAction(currentEventData);
				};
				return true;
			}
		}

		private void OnRewardedVideoShowFailEvent(IronSourceError error)
		{
			// A show failure ends the attempt at once through FailAction, which also frees the
			// guard for the next request.
			currentEventData.State = IronSourceEventStates.Error;
            FailAction();
			Debug.LogError("IronSource: OnRewardedVideoShowFailEvent: " + error.getDescription());
		}

		private void OnRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
		{
			Debug.Log("IronSource: OnRewardedVideoAdRewardedEvent: " + placement.getRewardName());

			IsVideoRewarded = true;
			currentEventData.State = IronSourceEventStates.VideoCompleted;

			var now = Shared.InversionOfControl.IoC.Get<Assets.Evmefen.Framework.Platform.ITime>().GetNow();

			// The state ends as UserRewarding, the only state CheckRewardVideoClosedAndReward
			// accepts as success. For example, an ad opened 30 seconds before the reward gives a
			// Duration of 30 seconds.
			currentEventData.State = IronSourceEventStates.UserRewarding;
			currentEventData.Duration = now - videoStartUTC;

			CheckRewardVideoClosedAndReward();
		}

		#region Video Events
		private void OnVideoEndEvent()
		{
			Debug.Log("IronSource: OnVideoEndEvent!");
		}

		private void OnVideoStartEvent()
		{
			Debug.Log("IronSource: OnVideoStartEvent!");
		}

		private void OnVideoAvailabilityChangedEvent(bool isVideoAvailable)
		{
			Debug.Log("IronSource: Videos available changed to " + isVideoAvailable);
		}

		private void OnRewardedVideoAdClosedEvent()
		{
			Debug.Log("IronSource: OnRewardedVideoAdClosedEvent!");
			// Closing can come before or after the reward event, so both handlers run the same
			// check.
			IsVideoClosed = true;
			CheckRewardVideoClosedAndReward();
		}

		private void OnRewardedVideoAdOpenedEvent()
		{
			currentEventData.State = IronSourceEventStates.VideoStarted;
			videoStartUTC = Shared.InversionOfControl.IoC.Get<Assets.Evmefen.Framework.Platform.ITime>().GetNow();
			IsVideoClosed = false;
			IsVideoRewarded = false;
			Debug.Log("IronSource: OnRewardedVideoAdOpenedEvent!");
		}

		private void OnOnRewardedVideoInitFailEvent(IronSourceError ironSourceError)
		{
			Debug.LogError("IronSource: OnOnRewardedVideoInitFailEvent: " + ironSourceError.getDescription());
		}

		private void OnRewardedVideoInitSuccessEvent()
		{
			Debug.Log("IronSource: OnRewardedVideoInitSuccessEvent!");
		}

		private void CheckRewardVideoClosedAndReward()
		{
			// Does nothing until both flags are set. If the guard is still set and the state is
			// UserRewarding, the done callback runs once and is cleared; in every other case the
			// delivery-fail callback runs.
			if( IsVideoClosed && IsVideoRewarded )
			{
				var wasVideoSuccessful = currentEventData.State == IronSourceEventStates.UserRewarding;
				if( IsVideoRunning && wasVideoSuccessful )
				{
					Debug.Log("IronSource: Video ad was successfull");
					if( DoneAction != null )
					{
						DoneAction();
					}
					DoneAction = null;
				}
				else
				{
					Debug.Log("IronSource: has WatchedVideo: " + wasVideoSuccessful + ". Video is still running: " + IsVideoRunning);
					DeliveryFailAction();
				}
			}
		}
		#endregion
	}
}

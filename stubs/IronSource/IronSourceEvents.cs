// Stand-in for the IronSource SDK's IronSourceEvents, a plain stand-in: with no ad network, only a failed show is ever raised.
using System;

public static class IronSourceEvents
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;

    public static event Action onRewardedVideoAdOpenedEvent;

    public static event Action onRewardedVideoAdClosedEvent;

    public static event Action onRewardedVideoAdStartedEvent;

    public static event Action onRewardedVideoAdEndedEvent;

    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error)
    {
        var handler = onRewardedVideoAdShowFailedEvent;
        if (handler != null)
        {
            handler(error);
        }
    }
}

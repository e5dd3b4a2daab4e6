// Stand-in for the IronSource SDK's IronSourceEvents, a plain stand-in: a failed show, or an available video played from its opening to its closing.
using System;

public static class IronSourceEvents
{
    /// <summary>
    /// Nothing in this stub raises this event, while the SDK raises it whenever rewarded video
    /// availability changes.
    /// </summary>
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

    internal static void RaiseRewardedVideoPlayed(IronSourcePlacement placement)
    {
        Raise(onRewardedVideoAdOpenedEvent);
        Raise(onRewardedVideoAdStartedEvent);
        Raise(onRewardedVideoAdEndedEvent);
        var rewarded = onRewardedVideoAdRewardedEvent;
        if (rewarded != null)
        {
            rewarded(placement);
        }
        Raise(onRewardedVideoAdClosedEvent);
    }

    private static void Raise(Action handler)
    {
        if (handler != null)
        {
            handler();
        }
    }
}

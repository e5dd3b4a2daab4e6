// Stand-in for the IronSource SDK's IronSource, a plain stand-in: there is no ad network here, no ad is available unless a test (or the player's
// start) says one is; then a shown video plays to its end and rewards.
public class IronSource
{
    private static IronSource agent;

    // Stand-in only: whether a rewarded video is available.
    public static bool RewardedVideoAvailable { get; set; }

    public static IronSource Agent
    {
        get { return agent ?? (agent = new IronSource()); }
    }

    public void setAdaptersDebug(bool enabled)
    {
    }

    public void setUserId(string userId)
    {
    }

    public void init(string appKey, params string[] adUnits)
    {
    }

    public void reportAppStarted()
    {
    }

    public void validateIntegration()
    {
    }

    public bool isRewardedVideoAvailable()
    {
        return RewardedVideoAvailable;
    }

    public void showRewardedVideo()
    {
        showRewardedVideo(null);
    }

    public void showRewardedVideo(string placementName)
    {
        if (RewardedVideoAvailable)
        {
            // as the SDK's callbacks, on a later frame
            new UnityEngine.GameObject("IronSourceEvents").AddComponent<IronSourceVideo>().Placement = new IronSourcePlacement(placementName);
        }
        else
        {
            IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError("No rewarded video available"));
        }
    }
}

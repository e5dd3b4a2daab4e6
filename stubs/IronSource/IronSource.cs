// Stand-in for the IronSource SDK's IronSource, a plain stand-in: there is no ad network here, no ad is ever available.
public class IronSource
{
    private static IronSource agent;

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
        return false;
    }

    public void showRewardedVideo()
    {
        showRewardedVideo(null);
    }

    public void showRewardedVideo(string placementName)
    {
        IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError("No rewarded video available"));
    }
}

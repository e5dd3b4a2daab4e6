// Stand-in for the IronSource SDK's IronSourceAdUnits, a plain stand-in.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
}

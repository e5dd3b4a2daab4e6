// Stand-in for the IronSource SDK's IronSourcePlacement, a plain stand-in.
public class IronSourcePlacement
{
    private readonly string rewardName;

    public IronSourcePlacement(string rewardName)
    {
        this.rewardName = rewardName;
    }

    public string getRewardName()
    {
        return rewardName;
    }
}

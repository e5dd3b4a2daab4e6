// Stand-in for the IronSource SDK's IronSourceConfig, a plain stand-in.
public class IronSourceConfig
{
    private static IronSourceConfig instance;

    public static IronSourceConfig Instance
    {
        get { return instance ?? (instance = new IronSourceConfig()); }
    }

    public void setClientSideCallbacks(bool status)
    {
    }
}

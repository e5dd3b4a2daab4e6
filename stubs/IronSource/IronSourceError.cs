// Stand-in for the IronSource SDK's IronSourceError, a plain stand-in.
public class IronSourceError
{
    private readonly string description;

    public IronSourceError(string description)
    {
        this.description = description;
    }

    public string getDescription()
    {
        return description;
    }
}

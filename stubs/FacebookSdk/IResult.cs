// Stand-in for the Facebook SDK's IResult (Facebook.Unity), a plain stand-in.
namespace Facebook.Unity
{
    public interface IResult
    {
        bool Cancelled { get; }

        string Error { get; }
    }
}

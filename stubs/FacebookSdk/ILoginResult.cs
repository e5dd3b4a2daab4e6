// Stand-in for the Facebook SDK's ILoginResult (Facebook.Unity), a plain stand-in.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}

// Stand-in for the Facebook SDK's IAccessTokenRefreshResult (Facebook.Unity), a plain stand-in.
namespace Facebook.Unity
{
    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }
}

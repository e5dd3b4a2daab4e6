// Stand-in for the Facebook SDK's result objects (Facebook.Unity), a plain stand-in: a result without an access token.
namespace Facebook.Unity
{
    internal class FacebookResult : ILoginResult, IAccessTokenRefreshResult
    {
        public FacebookResult(bool cancelled, string error)
        {
            Cancelled = cancelled;
            Error = error;
        }

        public bool Cancelled { get; private set; }

        public string Error { get; private set; }

        public AccessToken AccessToken
        {
            get { return null; }
        }
    }
}

// Stand-in for the Facebook SDK's result objects (Facebook.Unity), a plain stand-in: the signed-in user's access token, if any.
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
            get { return AccessToken.CurrentAccessToken; }
        }
    }
}

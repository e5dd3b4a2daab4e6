// Stand-in for the Facebook SDK's FB (Facebook.Unity), a plain stand-in: there is no Facebook here, the user is not signed in unless a test's own call signs in (TestOnlySignIn).
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            if (callback != null)
            {
                callback(new FacebookResult(AccessToken.CurrentAccessToken == null, null));
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        // For tests only: the user is signed in to Facebook with this token. Nothing else signs anyone in.
        public static void TestOnlySignIn(AccessToken token)
        {
            AccessToken.CurrentAccessToken = token;
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                if (callback != null)
                {
                    callback(AccessToken.CurrentAccessToken != null
                        ? new FacebookResult(false, null)
                        : new FacebookResult(false, "No access token to refresh: the user is not signed in to Facebook."));
                }
            }
        }
    }
}

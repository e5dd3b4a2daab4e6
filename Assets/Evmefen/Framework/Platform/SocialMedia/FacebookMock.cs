using Facebook.Unity;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.SocialMedia
{
    public class FacebookMock : IFacebook
    {
        /// <summary>
        /// Static, so once any instance has run Init, every instance reports itself initialized.
        /// </summary>
        private static bool isInitialized = false;

        public bool IsLoggedIn()
        {
            return true;
        }
        public void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            isInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }

            if (onHideUnity != null)
            {
                // Reports Unity as hidden right after init completes.
                onHideUnity(true);
            }
        }

        public void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            //log in successful
            if (callback != null)
            {
                // The requested permissions are copied into the fake token; with a null callback
                // the call does nothing.
                callback(new FacebookLoginResultMock() { AccessToken = new AccessToken("mocktoken", "1", DateTime.MaxValue, permissions, null) });
            }
        }

        public void Logout()
        {

        }

        public bool IsInitialized()
        {
            return isInitialized;
        }

        public void RefreshAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
        {
            // Refresh always succeeds, with a fake token that carries no permissions.
            callback(new FacebookRefreshAccessTokenMock() { AccessToken = new AccessToken("mocktoken", "1", DateTime.MaxValue, null, null) });
        }

        public FacebookConnectStatus GetFacebookConnectStatus()
        {
            var player = IoC.Get<IPritatorPlayerPrefs>();

            return player.IsConnectedToFacebook() ?
                IsLoggedIn() ? FacebookConnectStatus.ConnectionLogedIn : FacebookConnectStatus.ConnectionLogedOut
                : FacebookConnectStatus.NoConnection;
        }

        public void IsLoggedIn(Action<bool> resultCallback)
        {
            resultCallback(true);
        }

        public void FacebookLoginWithPopup(Action<AccessToken> callback)
        {
            // The fake popup login grants public_profile, email and user_friends.
            callback(new AccessToken("mocktoken", "1", DateTime.MaxValue, new List<string> { "public_profile", "email", "user_friends" }, null));
        }
    }
}

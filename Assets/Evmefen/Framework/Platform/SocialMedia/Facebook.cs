/*
 * Wraps the Facebook Unity SDK's static FB API behind IFacebook, so FacebookMock can be swapped
 * in. Init has to run before the login calls. FacebookLoginWithPopup requests public_profile and
 * email read permissions and turns the SDK result into an access token or null. IsLoggedIn builds
 * on that popup. GetFacebookConnectStatus combines a stored connected flag from player prefs with
 * the SDK's current login state.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Platform.SocialMedia
{
	public class Facebook : IFacebook {

        public Facebook()
        {
        }

        public void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) {

            Debug.Log("LoadingScreenDebug: Facebook Init");
            FB.Init(onInitComplete, onHideUnity, authResponse);
        }

        public void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null) {
            FB.LogInWithReadPermissions(permissions, callback);
        }

        public void Logout()
        {
            FB.LogOut();
        }

        public void RefreshAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
        {
            FB.Mobile.RefreshCurrentAccessToken(callback);
        }
        
        public bool IsInitialized()
        {
            return FB.IsInitialized;
        }

        public FacebookConnectStatus GetFacebookConnectStatus() {
            var player = IoC.Get<IPritatorPlayerPrefs>();

            // Without the stored connection flag the result is NoConnection whatever the SDK says.
            // With it, the result is ConnectionLogedIn or ConnectionLogedOut depending on
            // FB.IsLoggedIn.
            return player.IsConnectedToFacebook() ? 
                FB.IsLoggedIn ? FacebookConnectStatus.ConnectionLogedIn : FacebookConnectStatus.ConnectionLogedOut
                : FacebookConnectStatus.NoConnection;
        }

        public void IsLoggedIn(Action<bool> resultCallback) {
            Debug.Log("Login 042: Checking if the user is logged in to Facebook");
            // An existing session answers true at once without showing any login UI.
            if (FB.IsLoggedIn)
            {
                resultCallback(true);
                return;
            }

            Debug.Log("Login 043: Log the user in to Facebook");
            FacebookLoginWithPopup(accesstoken =>
            {
                // The login outcome is reduced to a bool: a token means true, null means false.
                resultCallback(accesstoken != null);
            });
        }

        public void FacebookLoginWithPopup(Action<AccessToken> callback) {

            Debug.Log("Login 011: Login Facebook with Popup");
            List<string> facebookPermission = new List<string>() { "public_profile", "email" };

            LogInWithReadPermissions(facebookPermission, fbResult =>
            {
                Debug.Log("Login 044: Login With read permissions got result: " + fbResult);

                // login has canceled
                if (fbResult.Cancelled || !string.IsNullOrEmpty(fbResult.Error))
                {
                    callback(null);
                    return;
                }

                if (fbResult.AccessToken != null)
                {
                    callback(fbResult.AccessToken);
                }
            });

        }

	}
}

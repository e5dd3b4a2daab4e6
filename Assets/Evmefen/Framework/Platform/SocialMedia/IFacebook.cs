/*
 * Contract over the Facebook Unity SDK for initialising, logging in with read permissions, logging
 * out, refreshing the access token and querying connection state. Most results arrive through
 * callbacks or SDK delegates.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Evmefen.Shared.Enums;

namespace Evmefen.Framework.Platform.SocialMedia
{
    public interface IFacebook
    {
        void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null);
        void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null);
        void Logout();
        void RefreshAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback);
        bool IsInitialized();
        FacebookConnectStatus GetFacebookConnectStatus();
        /// <summary>
        /// The answer comes through the callback rather than as a return value.
        /// </summary>
        void IsLoggedIn(Action<bool> resultCallback);
        /// <summary>
        /// The access token obtained is handed to the callback.
        /// </summary>
        void FacebookLoginWithPopup(Action<AccessToken> callback);
    }
}

/*
 * Social sign-in and achievements contract. Init, Login, IsLoggedIn and the two status queries
 * answer through callbacks, while IsAuthenticated and IsInitialized are read directly.
 */
using System;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Enums;

namespace Evmefen.Framework.Platform.SocialMedia
{
    public interface ISocialPrilaza
    {
        /// <summary>
        /// CurrentLogin is settable, and CreateAuth separately returns a new SocialAuth.
        /// </summary>
        SocialAuth CurrentLogin { get; set; }
        bool IsAuthenticated { get; }
        bool IsInitialized { get; }

        void Init(Action callback);
        /// <summary>
        /// silent defaults to false, and the callback receives a bool and a string.
        /// </summary>
        void Login(Action<bool, string> loginCallback, bool silent = false);
        void SignOut();
        void UnlockAchievement(Achievements unlockedAchievement);
        bool ShowAchievements();
        void GetSocialClientEnabled(Action<bool> statusCallback);
        void ResetAchievements();
        void GetSocialConnectStatus(Action<SocialConnectStatus> callback);
        string GetSignature();
        SocialAuth CreateAuth();
        void IsLoggedIn(Action<bool> resultCallback);
    }
}

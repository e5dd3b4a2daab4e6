/*
 * Shared base for the social platforms. Subclasses supply sign-in, authentication state and the
 * achievement ids. This class builds achievement reporting and showing on Unity's Social API, and
 * it works out the connection status from a recorded failed login or from IsLoggedIn.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Authorization;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Platform.SocialMedia
{
    /// <summary>
    /// Base of the social platforms (Google Play Games, Game Center): what they share beside sign-in.
    /// </summary>
    public abstract class SocialPrilaza : ISocialPrilaza
    {
        /// <summary>
        /// Subclasses fill this map of achievement to platform id, and achievements missing from it
        /// are never reported.
        /// </summary>
        protected Dictionary<Achievements, string> achievementIdDict = new Dictionary<Achievements, string>();

        public SocialAuth CurrentLogin { get; set; }

        public abstract bool IsAuthenticated { get; }

        public bool IsInitialized { get; protected set; }

        public abstract void Init(Action callback);

        public abstract void Login(Action<bool, string> loginCallback, bool silent = false);

        public abstract void SignOut();

        public abstract void GetSocialClientEnabled(Action<bool> resultCallback);

        public abstract string GetSignature();

        public abstract SocialAuth CreateAuth();

        public abstract void IsLoggedIn(Action<bool> resultCallback);

        public void UnlockAchievement(Achievements unlockedAchievement)
        {
            string achievementId;
            // Reports only when the player is authenticated and the achievement is mapped;
            // otherwise the call does nothing.
            if (this.IsAuthenticated && this.achievementIdDict.TryGetValue(unlockedAchievement, out achievementId))
            {
                // Progress 100.0 marks the achievement as fully unlocked, and the result is only
                // logged.
                Social.ReportProgress(achievementId, 100.0, success => Debug.Log("Achievement " + achievementId + " reported: " + success));
            }
        }

        public bool ShowAchievements()
        {
            // Returns false without opening any UI when nobody is signed in.
            if (!this.IsAuthenticated)
            {
                return false;
            }

            Social.ShowAchievementsUI();
            return true;
        }

        public void ResetAchievements()
        {
        }

        public void GetSocialConnectStatus(Action<SocialConnectStatus> callback)
        {
            // A recorded failed social login answers NoConnection without asking the platform.
            if (IoC.Get<IPritatorPlayerPrefs>().HasFailedSocialLogin())
            {
                callback(SocialConnectStatus.NoConnection);
                return;
            }

            this.IsLoggedIn(loggedIn => callback(loggedIn ? SocialConnectStatus.ConnectionLogedIn : SocialConnectStatus.ConnectionLogedOut));
        }
    }
}

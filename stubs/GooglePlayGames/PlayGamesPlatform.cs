// Stand-in for Google Play Games' PlayGamesPlatform (GooglePlayGames), a plain stand-in: there are no Play Games here, the user
// is not signed in unless a test's own call signs in (TestOnlySignIn). Activate makes it Unity's active social platform; a signed-in
// user's achievements are unlocked here and the achievements' screen is printed.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        private readonly HashSet<string> unlocked = new HashSet<string>();

        private string idToken;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public PlayGamesLocalUser localUser
        {
            get { return user; }
        }

        ILocalUser ISocialPlatform.localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Test-only: the user is signed in to Google Play Games as this player.
        /// </summary>
        public static void TestOnlySignIn(string playerId, string token)
        {
            Instance.user.id = playerId;
            Instance.idToken = token;
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void Authenticate(Action<bool, string> callback, bool silent)
        {
            callback(user.authenticated, user.authenticated ? string.Empty : "Not signed in to Google Play Games.");
        }

        public void SignOut()
        {
            user.id = null;
            idToken = null;
            unlocked.Clear();
        }

        public string GetIdToken()
        {
            return idToken;
        }

        public Achievement GetAchievement(string achievementId)
        {
            return new Achievement(unlocked.Contains(achievementId));
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated && progress >= 100.0)
            {
                unlocked.Add(achievementID);
            }
            callback(user.authenticated);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Google Play Games: the achievements screen, unlocked: " + string.Join(", ", unlocked));
        }
    }
}

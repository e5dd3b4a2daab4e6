/*
 * Implements SocialPrilaza with Google Play Games on Android: it sets up the platform, signs the
 * user in, and supplies the user id and ID token for server auth. Init configures the client to
 * request an ID token, activates the platform, fills the achievement id map, and sets
 * IsInitialized before invoking its callback. If any of that throws, the exception is logged and
 * the callback is not called. IsLoggedIn attempts a silent sign-in when the user is not yet
 * authenticated.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using System.Collections.Generic;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Authorization;

namespace Evmefen.Framework.Platform.SocialMedia
{
    public class GooglePlay : SocialPrilaza
    {
        public override bool IsAuthenticated
        {
            get
            {
                return PlayGamesPlatform.Instance.IsAuthenticated();
            }
        }

        public override void Init(Action callback) {

            Debug.Log("LoadingScreenDebug: Social Init");

            try
            {
                // Requesting the ID token here is what lets GetIdToken return a value later for
                // GetSignature.
                PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .RequestIdToken()
                .Build();
                PlayGamesPlatform.InitializeInstance(config);
                // Activation makes Play Games the provider behind UnityEngine.Social, which
                // CreateAuth reads the local user id from.
                PlayGamesPlatform.Activate();

                // Creating a new map on each Init keeps a repeated Init from throwing on duplicate
                // Add calls.
                achievementIdDict = new Dictionary<Achievements, string>();
                achievementIdDict.Add(Achievements.ClublevelReached2, "ACHIEVEMENT_ID_1");
                achievementIdDict.Add(Achievements.ClublevelReached5, "ACHIEVEMENT_ID_2");
                achievementIdDict.Add(Achievements.ClublevelReached10, "ACHIEVEMENT_ID_3");
                achievementIdDict.Add(Achievements.ClublevelReached15, "ACHIEVEMENT_ID_4");
                achievementIdDict.Add(Achievements.ClublevelReached20, "ACHIEVEMENT_ID_5");
                
                IsInitialized = true;
                callback();
            }
            catch(Exception ex)
            {
                Debug.Log("Login: Initialisation of Google Play has thrwon an Exception: " + ex);
            }
        }
        
        public override void Login(Action<bool,string> loginCallback,bool silent = false)
        {
            Debug.Log("Login: 024 Check if the user is already authenticated");
            // An already-authenticated user skips the SDK call and gets true with an empty error
            // string.
            if (!PlayGamesPlatform.Instance.localUser.authenticated)
            {
                Debug.Log("Login: 025 Authenticate the user");
                // The silent flag is passed through unchanged; true attempts sign-in without
                // showing UI.
                PlayGamesPlatform.Instance.Authenticate(loginCallback,silent);
                
            }
            else
            {
                Debug.Log("Login: 025 User is already authenticated");
                loginCallback(true, string.Empty);
            }
        }

        public override void SignOut()
        {
            PlayGamesPlatform.Instance.SignOut();
        }

        public override void GetSocialClientEnabled(Action<bool> resultCallback)
        {
            Debug.Log("Login 018: Getting the Implementation Status of the Google Play Games App");
            // Uses JNI to get the current activity's PackageManager and ask it for the launch
            // intent of the Play Games package; a non-null intent means the app is installed and
            // launchable.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject intentObject = null;
            
            try
            {
                // Only this lookup is guarded: an exception here is logged and counts as not
                // installed, while JNI failures on the lines above propagate.
                intentObject = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", "com.google.android.play.games");
            }
            catch(Exception ex)
            {
                Debug.LogError("Login 019: Google Play Games installed check exception" + ex.Message);
            }
           
            Debug.Log(string.Format("Login 020: Is Play Games installed: {0}", intentObject != null));
            resultCallback(intentObject != null);
        }

        public override string GetSignature()
        {
            return PlayGamesPlatform.Instance.GetIdToken();
        }

        public override SocialAuth CreateAuth()
        {
            return new SocialAuth(UnityEngine.Social.localUser.id, GetSignature());
        }

        public override void IsLoggedIn(Action<bool> resultCallback)
        {
            Debug.Log("Login 022: Checking if the user is logged in to Social");
            if (IsAuthenticated)
            {
                resultCallback(true);
                return;
            }

            Debug.Log("Login 023: Log the user in to Social");
            // Signs in silently and passes on only the success flag, dropping the error string.
            Login((result,error) =>
            {
                resultCallback(result);
            },true);
        }

        /// <summary>
        /// Takes the Play Games achievement id string, such as the values stored in
        /// achievementIdDict, rather than the Achievements enum value.
        /// </summary>
        bool IsAchievementReached(string achievementId)
        {
            return PlayGamesPlatform.Instance.GetAchievement(achievementId).IsUnlocked;
        }
    }
}

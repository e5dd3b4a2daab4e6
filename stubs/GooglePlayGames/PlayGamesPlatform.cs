// Stand-in for Google Play Games' PlayGamesPlatform (GooglePlayGames), a plain stand-in: there are no Play Games here, the user is not signed in.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public PlayGamesLocalUser localUser
        {
            get { return user; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return user.authenticated;
        }

        public void Authenticate(Action<bool, string> callback, bool silent)
        {
            callback(false, "Not signed in to Google Play Games.");
        }

        public void SignOut()
        {
        }

        public string GetIdToken()
        {
            return null;
        }

        public Achievement GetAchievement(string achievementId)
        {
            return null;
        }
    }
}

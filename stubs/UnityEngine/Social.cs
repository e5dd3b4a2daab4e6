// Stand-in for Unity's Social: no social platform here, so the local user is not signed in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            callback(false);
        }

        public static void ShowAchievementsUI()
        {
        }

        private class LocalUser : ILocalUser
        {
            public string id
            {
                get { return ""; }
            }

            public bool authenticated
            {
                get { return false; }
            }
        }
    }
}

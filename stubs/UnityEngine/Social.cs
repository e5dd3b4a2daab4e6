// Stand-in for Unity's Social: it hands its calls to the active social platform (a platform's Activate sets it);
// with none active, the local user is not signed in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser
        {
            get { return Active != null ? Active.localUser : user; }
        }

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            if (Active == null)
            {
                callback(false);
                return;
            }
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            if (Active != null)
            {
                Active.ShowAchievementsUI();
            }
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

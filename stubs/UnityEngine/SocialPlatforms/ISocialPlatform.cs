// Stand-in for Unity's ISocialPlatform: a social platform that Social hands its calls to once it is active.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ShowAchievementsUI();
    }
}

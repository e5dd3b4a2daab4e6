// Stand-in for Google Play Games' Achievement (GooglePlayGames.BasicApi), a plain stand-in.
namespace GooglePlayGames.BasicApi
{
    public class Achievement
    {
        public Achievement(bool isUnlocked)
        {
            IsUnlocked = isUnlocked;
        }

        public bool IsUnlocked { get; private set; }
    }
}

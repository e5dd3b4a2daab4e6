// Stand-in for Google Play Games' PlayGamesLocalUser (GooglePlayGames), a plain stand-in: the user is not signed in
// unless a test signed in through PlayGamesPlatform.TestOnlySignIn.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; internal set; }

        public bool authenticated
        {
            get { return id != null; }
        }
    }
}

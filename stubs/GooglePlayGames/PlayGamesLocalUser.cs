// Stand-in for Google Play Games' PlayGamesLocalUser (GooglePlayGames), a plain stand-in: the user is not signed in.
namespace GooglePlayGames
{
    public class PlayGamesLocalUser
    {
        public bool authenticated
        {
            get { return false; }
        }
    }
}

namespace Evmefen.Prilaza.Platform.Settings
{
    /// <summary>
    /// Holds no state, and the file name argument is not kept.
    /// </summary>
    public class UserSettings
    {
        // The client reads no user setting from this file: it keeps them in the player prefs.
        public UserSettings(string fileName)
        {
        }
    }
}

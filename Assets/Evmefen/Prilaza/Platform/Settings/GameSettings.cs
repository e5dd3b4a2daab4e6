/*
 * Holds process-wide global and user settings, both loaded once from Resources paths when the
 * class is first accessed.
 */
namespace Evmefen.Prilaza.Platform.Settings
{
    public static class GameSettings
    {
        public static GlobalSettings Global;
        public static UserSettings User;
        
        static GameSettings()
        {
            Global = new GlobalSettings("Settings/global_settings");
            User = new UserSettings("Settings/user_settings");
        }
    }
}

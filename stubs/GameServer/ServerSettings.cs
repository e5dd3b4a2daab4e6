// The game server's stand-in: reads its address from the client's settings file (Resources/Settings/global_settings).
namespace Prilaza.Server
{
    using System;
    using System.IO;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// The port comes from the same file that points the client at the server: its LoginServerBaseUrl.
    /// </summary>
    public static class ServerSettings
    {
        public const int DefaultPort = 5177;

        private const string SettingsFile = "Resources/Settings/global_settings.json";
        private const string SettingsInTree = "Assets/" + SettingsFile;

        public static int ReadPort()
        {
            string path = FindSettingsFile();
            if (path == null)
            {
                return DefaultPort;
            }

            string url = (string)JObject.Parse(File.ReadAllText(path))["LoginServerBaseUrl"];
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Port : DefaultPort;
        }

        /// <summary>
        /// The copy beside the program (the build copies Resources/), else the one in the source tree above it.
        /// </summary>
        public static string FindSettingsFile()
        {
            string beside = Path.Combine(AppContext.BaseDirectory, SettingsFile);
            if (File.Exists(beside))
            {
                return beside;
            }

            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string inTree = Path.Combine(dir.FullName, SettingsInTree);
                if (File.Exists(inTree))
                {
                    return inTree;
                }
            }

            return null;
        }
    }
}

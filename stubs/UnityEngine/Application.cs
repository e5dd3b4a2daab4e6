// Stand-in for Unity's Application: version, identifier, language and the folder for files the game keeps.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string persistentPath;

        /// <summary>
        /// Settable here, as is identifier; in Unity both are read-only.
        /// </summary>
        public static string version { get; set; } = "1.0.0";

        public static string identifier { get; set; } = "com.evmefen.prilaza";

        public static bool isEditor
        {
            get { return false; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = CultureInfo.CurrentUICulture;
                var neutral = culture.IsNeutralCulture ? culture : culture.Parent;
                SystemLanguage language;
                return Enum.TryParse(neutral.EnglishName, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    persistentPath = Environment.GetEnvironmentVariable(PlayerPrefs.FolderVariable);
                    if (string.IsNullOrEmpty(persistentPath))
                    {
                        persistentPath = Path.Combine(Path.GetTempPath(), "prilaza-" + Environment.ProcessId);
                    }
                }
                return persistentPath;
            }
            // Settable here; Unity's persistentDataPath is read-only.
            set { persistentPath = value; }
        }

        public static void OpenURL(string url)
        {
            // Only logged here; Unity opens the URL.
            Debug.Log("OpenURL: " + url);
        }
    }
}

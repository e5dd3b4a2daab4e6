// Stand-in for Unity's PlayerPrefs: kept in playerprefs.json in the folder named by PRILAZA_PLAYERPREFS, or in memory when unset.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal const string FolderVariable = "PRILAZA_PLAYERPREFS";
        private static Store store;

        private class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
            public Dictionary<string, float> Floats = new Dictionary<string, float>();
            public Dictionary<string, string> Strings = new Dictionary<string, string>();
        }

        private static string FilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, "playerprefs.json");
            }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    var path = FilePath;
                    store = path != null && File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        private static void Set<T>(Dictionary<string, T> target, string key, T value)
        {
            DeleteKey(key);
            target[key] = value;
            // Writes the file on every set in this stub; Unity keeps changes in memory and writes
            // them to disk only on Save or when the application quits.
            Save();
        }

        private static T Get<T>(Dictionary<string, T> source, string key, T defaultValue)
        {
            T value;
            return source.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(Data.Ints, key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(Data.Ints, key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(Data.Floats, key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(Data.Floats, key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(Data.Strings, key, value ?? "");
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(Data.Strings, key, defaultValue);
        }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            var path = FilePath;
            if (path != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonConvert.SerializeObject(Data, Formatting.Indented));
            }
        }

        internal static void Reset()
        {
            store = null;
        }
    }
}

// Stand-in for Unity's Resources: loads from a Resources folder (a settable root, then the one beside the running program); art and prefabs are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml", ".html", ".htm", ".yaml", ".md" };
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static string RootPath { get; set; }

        private static IEnumerable<string> Roots()
        {
            if (!string.IsNullOrEmpty(RootPath))
            {
                yield return RootPath;
            }
            yield return Path.Combine(AppContext.BaseDirectory, "Resources");
        }

        private static string FindFile(string path)
        {
            foreach (var root in Roots())
            {
                var full = Path.Combine(root, path.Replace('\\', '/'));
                var folder = Path.GetDirectoryName(full);
                if (Directory.Exists(folder))
                {
                    var file = Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta"));
                    if (file != null)
                    {
                        return file;
                    }
                }
            }
            return null;
        }

        private static bool IsText(string file)
        {
            return TextExtensions.Contains(Path.GetExtension(file).ToLowerInvariant());
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = systemTypeInstance.FullName + ":" + path;
            Object loaded;
            if (cache.TryGetValue(key, out loaded) && loaded != null)
            {
                return loaded;
            }
            var file = FindFile(path);
            var name = Path.GetFileName(path);
            if (file != null && IsText(file) && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                loaded = new TextAsset(File.ReadAllBytes(file), name);
            }
            else if (file != null && IsText(file) && typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
            {
                // a data asset (ScriptableObject): its serialized fields from the file's JSON, an asset that it names a placeholder
                loaded = Placeholders.Asset(systemTypeInstance, name);
                JsonUtility.FromAssetJson(File.ReadAllText(file), loaded);
            }
            else if (systemTypeInstance == typeof(TextAsset) || file != null && IsText(file))
            {
                return null;
            }
            else
            {
                // Made even when no file matches the path in this stub; Unity's Load returns null
                // for an asset it cannot find.
                loaded = Placeholders.Asset(systemTypeInstance, name);
            }
            cache[key] = loaded;
            return loaded;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            foreach (var root in Roots())
            {
                var folder = Path.Combine(root, path);
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")))
                {
                    if (IsText(file) == (typeof(T) == typeof(TextAsset)))
                    {
                        var relative = Path.GetRelativePath(root, file);
                        var asset = Load<T>(Path.Combine(Path.GetDirectoryName(relative), Path.GetFileNameWithoutExtension(relative)));
                        if (asset != null)
                        {
                            found.Add(asset);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation(null);
        }

        internal static void Reset()
        {
            cache.Clear();
        }
    }
}

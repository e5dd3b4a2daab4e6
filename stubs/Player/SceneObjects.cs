// The stand-in player for Unity's part: the active objects in tree order, found by name or by a path of names.
namespace Prilaza.Player
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class SceneObjects
    {
        public static List<GameObject> Active()
        {
            var found = new List<GameObject>();
            foreach (var root in EngineLoop.RootObjects())
            {
                Add(root, found);
            }

            return found;
        }

        private static void Add(GameObject go, List<GameObject> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }

            found.Add(go);
            foreach (Transform child in go.transform)
            {
                Add(child.gameObject, found);
            }
        }

        // NAME is the object's name, or the end of its path ("Popup/OkButton"); "NAME[2]" is the second of the siblings named NAME
        // (as clones of one prefab are told apart).
        public static bool Matches(GameObject go, string name)
        {
            var parts = name.Split('/');
            var t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || !PartMatches(t, parts[i]))
                {
                    return false;
                }

                t = t.parent;
            }

            return true;
        }

        private static bool PartMatches(Transform t, string part)
        {
            int open = part.LastIndexOf('[');
            int n;
            if (open <= 0 || !part.EndsWith("]") || !int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n))
            {
                return t.name == part;
            }

            if (t.name != part.Substring(0, open) || t.parent == null)
            {
                return false;
            }

            int count = 0;
            foreach (Transform sibling in t.parent)
            {
                count += sibling.name == t.name ? 1 : 0;
                if (sibling == t)
                {
                    return count == n;
                }
            }

            return false;
        }

        public static string Path(GameObject go)
        {
            string path = go.name;
            for (var t = go.transform.parent; t != null; t = t.parent)
            {
                path = t.name + "/" + path;
            }

            return path;
        }
    }
}

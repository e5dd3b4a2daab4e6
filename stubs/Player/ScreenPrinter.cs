// The stand-in player for Unity's part: `screen`, the active objects as a tree with what they show (texts, images, buttons, toggles, input fields).
namespace Prilaza.Player
{
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using UnityEngine.UI;

    public static class ScreenPrinter
    {
        public static void Print(TextWriter output)
        {
            var lines = new List<string>();
            foreach (var root in EngineLoop.RootObjects())
            {
                Collect(root, 0, lines);
            }

            if (lines.Count == 0)
            {
                output.WriteLine("(nothing to show)");
            }

            foreach (var line in lines)
            {
                output.WriteLine(line);
            }
        }

        // An object with nothing to show and no shown child is left out.
        private static bool Collect(GameObject go, int depth, List<string> lines)
        {
            if (!go.activeInHierarchy)
            {
                return false;
            }

            // a placeholder's frame (an empty object holding just the like-named object) is not a line of its own
            if (go.transform.childCount == 1 && go.transform.GetChild(0).name == go.name && Values(go).Count == 0)
            {
                return Collect(go.transform.GetChild(0).gameObject, depth, lines);
            }

            int at = lines.Count;
            lines.Add(null);
            var values = Values(go);
            bool shown = values.Count > 0;
            foreach (Transform child in go.transform)
            {
                shown |= Collect(child.gameObject, depth + 1, lines);
            }

            if (!shown)
            {
                lines.RemoveAt(at);
                return false;
            }

            lines[at] = new string(' ', depth * 2) + go.name + (values.Count > 0 ? "  " + string.Join("  ", values) : "");
            return true;
        }

        private static List<string> Values(GameObject go)
        {
            var values = new List<string>();
            foreach (var c in go.GetComponents<Component>())
            {
                var behaviour = c as Behaviour;
                if (behaviour != null && !behaviour.enabled)
                {
                    continue;
                }

                var text = c is Text ? ((Text)c).text : c.GetType().Namespace == "TMPro" ? TmpText(c) : null;
                if (!string.IsNullOrEmpty(text))
                {
                    values.Add(Quote(text));
                }
                else if (c is Image && ((Image)c).sprite != null)
                {
                    values.Add("image=" + ((Image)c).sprite.name);
                }
                else if (c is Button)
                {
                    values.Add(((Button)c).IsInteractable() ? "[button]" : "[button, not interactable]");
                }
                else if (c is Toggle)
                {
                    values.Add("[toggle " + (((Toggle)c).isOn ? "on" : "off") + (((Toggle)c).IsInteractable() ? "" : ", not interactable") + "]");
                }
                else if (c is InputField)
                {
                    values.Add("[input " + Quote(((InputField)c).text) + (((InputField)c).IsInteractable() ? "" : ", not interactable") + "]");
                }
            }

            // an object that shows nothing else but is one of the game's views (a building on the grounds) or a place to drop a
            // dragged object on is named by it
            if (values.Count == 0)
            {
                foreach (var c in go.GetComponents<MonoBehaviour>())
                {
                    if (c.enabled && (c.GetType().Name.EndsWith("View") || c is Evmefen.Framework.Presentation.DropController) && c.GetType().Assembly != typeof(MonoBehaviour).Assembly)
                    {
                        values.Add("[" + c.GetType().Name + "]");
                    }
                }
            }

            return values;
        }

        // TextMesh Pro's text components, if a stand-in brings them: their string `text`.
        private static string TmpText(Component c)
        {
            var property = c.GetType().GetProperty("text");
            return property != null && property.PropertyType == typeof(string) ? (string)property.GetValue(c) : null;
        }

        public static string Quote(string text)
        {
            return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }
    }
}

// The stand-in player for Unity's part: one typed line, one command (screen, click, type, tap, wait, quit), its result on the output.
namespace Prilaza.Player
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class Commands
    {
        public const string Usage = "usage: screen | click NAME | click [OBJECT/]Component.Method | type NAME TEXT | tap [NAME] | drag NAME ONTO | wait SECONDS | quit";

        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // False for quit. A NAME with spaces is written in double quotes; a line starting with # is a comment.
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return true;
            }

            string rest;
            string command = Take(line, out rest);
            float seconds;
            if (command == "quit" && rest.Length == 0)
            {
                return false;
            }
            else if (command == "screen" && rest.Length == 0)
            {
                ScreenPrinter.Print(output);
            }
            else if (command == "click" && rest.Length > 0)
            {
                Click(Unquote(rest));
            }
            else if (command == "type" && rest.Length > 0)
            {
                string name = Take(rest, out rest);
                TypeInto(name, rest);
            }
            else if (command == "drag" && rest.Length > 0)
            {
                string name = Take(rest, out rest);
                Drag(name, Unquote(rest));
            }
            else if (command == "tap")
            {
                Tap(Unquote(rest));
            }
            else if (command == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f)
            {
                Frames.RunFor(seconds);
                output.WriteLine("waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s");
            }
            else
            {
                output.WriteLine(Usage);
            }

            return true;
        }

        private void Click(string name)
        {
            foreach (var go in SceneObjects.Named(name))
            {
                var selectable = go.GetComponents<Selectable>().FirstOrDefault(s => s is Button || s is Toggle);
                if (selectable == null)
                {
                    continue;
                }

                if (!selectable.isActiveAndEnabled || !selectable.IsInteractable())
                {
                    output.WriteLine("error: " + SceneObjects.Path(go) + " is not interactable");
                    return;
                }

                var toggle = selectable as Toggle;
                string path = SceneObjects.Path(go);
                var thrown = Frames.Guarded(() => ((IPointerClickHandler)selectable).OnPointerClick(new PointerEventData(EventSystem.current)));
                Result("clicked " + path + (toggle == null ? "" : toggle.isOn ? " (toggle on)" : " (toggle off)"), thrown);
                return;
            }

            int dot = name.LastIndexOf('.');
            if (dot > 0 && CallMethod(name.Substring(0, dot), name.Substring(dot + 1)))
            {
                return;
            }

            output.WriteLine("error: no active button or toggle named " + name + (dot > 0 ? ", nor an active component with that public method" : ""));
        }

        // The prefab's wiring, which isn't written: a public method with no parameters of an active component, by its type's name.
        // OBJECT/Component.Method: on that object only (OBJECT as NAME, with #N).
        private bool CallMethod(string typeName, string methodName)
        {
            int slash = typeName.LastIndexOf('/');
            var objects = slash < 0 ? SceneObjects.Active() : SceneObjects.Named(typeName.Substring(0, slash));
            typeName = typeName.Substring(slash + 1);
            foreach (var go in objects)
            {
                foreach (var c in go.GetComponents<Component>())
                {
                    var behaviour = c as Behaviour;
                    if ((c.GetType().Name != typeName && c.GetType().FullName != typeName) || (behaviour != null && !behaviour.isActiveAndEnabled))
                    {
                        continue;
                    }

                    var method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        string path = SceneObjects.Path(go);
                        Result("called " + typeName + "." + methodName + " on " + path, Frames.Guarded(() => method.Invoke(c, null)));
                        return true;
                    }
                }
            }

            return false;
        }

        private void TypeInto(string name, string text)
        {
            var field = SceneObjects.Active().Where(o => SceneObjects.Matches(o, name)).Select(o => o.GetComponents<InputField>().FirstOrDefault()).FirstOrDefault(f => f != null);
            if (field == null)
            {
                output.WriteLine("error: no active input field named " + name);
            }
            else if (!field.isActiveAndEnabled || !field.IsInteractable())
            {
                output.WriteLine("error: " + SceneObjects.Path(field.gameObject) + " is not interactable");
            }
            else
            {
                string path = SceneObjects.Path(field.gameObject);
                // Setting the text calls onValueChanged (if it changed); leaving the field calls onEndEdit.
                var thrown = Frames.Guarded(() =>
                {
                    field.text = text;
                    field.onEndEdit.Invoke(field.text);
                });
                Result("typed " + ScreenPrinter.Quote(field.text) + " into " + path, thrown);
            }
        }

        private void Tap(string name)
        {
            GameObject go = null;
            if (name.Length > 0)
            {
                go = SceneObjects.Named(name).FirstOrDefault();
                if (go == null)
                {
                    output.WriteLine("error: no active object named " + name);
                    return;
                }
            }

            string tapped = "tapped " + (go == null ? "the screen" : SceneObjects.Path(go));
            Result(tapped, Frames.Guarded(() => Touches.Tap(go)));
        }

        private void Drag(string name, string onto)
        {
            var go = SceneObjects.Named(name).FirstOrDefault();
            var target = SceneObjects.Named(onto).FirstOrDefault();
            if (go == null || target == null)
            {
                output.WriteLine("error: no active object named " + (go == null ? name : onto));
                return;
            }

            Result("dragged " + SceneObjects.Path(go) + " onto " + SceneObjects.Path(target), Frames.Guarded(() => Touches.Drag(go, target)));
        }

        // What the game threw while handling the input is logged (standard error), and named on the output.
        private void Result(string done, Exception thrown)
        {
            output.WriteLine(done);
            if (thrown != null)
            {
                output.WriteLine("error: the game threw " + thrown.GetType().Name + ": " + thrown.Message);
            }
        }

        private static string Take(string text, out string rest)
        {
            text = text.TrimStart();
            int end = text.StartsWith("\"") ? text.IndexOf('"', 1) : -1;
            if (end > 0)
            {
                rest = text.Substring(end + 1).Trim();
                return text.Substring(1, end - 1);
            }

            int space = text.IndexOfAny(new[] { ' ', '\t' });
            rest = space < 0 ? "" : text.Substring(space + 1).Trim();
            return space < 0 ? text : text.Substring(0, space);
        }

        private static string Unquote(string text)
        {
            return text.Length >= 2 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2) : text;
        }
    }
}

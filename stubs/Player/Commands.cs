// The stand-in player for Unity's part: one typed line, one command (screen, click, type, tap, drag, wait, quit), its result on the output.
namespace Prilaza.Player
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Evmefen.Shared.Entities;
    using Prilaza.Server;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class Commands
    {
        public const string Usage = "usage: screen | click NAME[#N] | click Component.Method[#N] | type NAME TEXT | tap [NAME] | press NAME [X Z] | drag NAME X Z | drag NAME[#N] TARGET[#N] | wait SECONDS | pause | resume | server stop|start|update|slow SECONDS | quit";

        private readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // The game server stand-in that `server` stops, starts and updates; null when it did not start.
        public GameServer Server { get; set; }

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
            else if (command == "drag" && rest.Length > 0 && !IsGroundPoint(rest))
            {
                string name = Take(rest, out rest);
                Drag(name, Unquote(rest));
            }
            else if (command == "tap")
            {
                Tap(Unquote(rest));
            }
            else if (command == "press" && rest.Length > 0)
            {
                Touch(rest, true);
            }
            else if (command == "drag" && rest.Length > 0)
            {
                Touch(rest, false);
            }
            else if (command == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f)
            {
                Frames.RunFor(seconds);
                output.WriteLine("waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s");
            }
            else if ((command == "pause" || command == "resume") && rest.Length == 0)
            {
                Frames.Guarded(() => EngineLoop.ApplicationPause(command == "pause"));
                output.WriteLine(command == "pause" ? "paused" : "resumed");
            }
            else if (command == "server" && Server != null && (rest == "stop" || rest == "start" || rest == "update"))
            {
                RunServer(rest);
            }
            else if (command == "server" && Server != null && rest.StartsWith("slow ") && float.TryParse(rest.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f)
            {
                // a slow server: its answers come after this long, and the frames go on meanwhile (game time passes while a request waits)
                Server.DelayMilliseconds = (int)(seconds * 1000);
                EngineLoop.WaitForRequests = seconds == 0f;
                output.WriteLine("server answers after " + rest.Substring(5) + " s");
            }
            else
            {
                output.WriteLine(Usage);
            }

            return true;
        }

        // The server goes down, comes back with the club it kept, or gets a new data package (its version's patch one up).
        private void RunServer(string action)
        {
            if (action == "stop")
            {
                Server.Stop();
            }
            else if (action == "start")
            {
                Server.Start();
            }
            else
            {
                lock (Server.State)
                {
                    var version = Server.State.DataPackage.DataPackageVersion;
                    Server.State.DataPackage.DataPackageVersion = new EvmefenVersion(version.Major, version.Minor, version.Patch + 1);
                }
            }

            output.WriteLine("server " + (action == "stop" ? "stopped" : action == "start" ? "started" : "has data package " + Server.State.DataPackage.DataPackageVersion));
        }

        private void Click(string name)
        {
            // NAME#N: the Nth button of that name in the screen's order (cards repeat their names); else the first that
            // can be pressed (a player presses the one he can).
            int nth;
            int hash = name.LastIndexOf('#');
            if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out nth) || nth < 1)
            {
                nth = 0;
                hash = name.Length;
            }

            string buttonName = name.Substring(0, hash);
            var buttons = SceneObjects.Active().Where(o => SceneObjects.Matches(o, buttonName))
                .Select(o => o.GetComponents<Selectable>().FirstOrDefault(s => s is Button || s is Toggle)).Where(s => s != null).ToList();
            if (nth > 0)
            {
                buttons = buttons.Skip(nth - 1).Take(1).ToList();
            }

            var selectable = buttons.FirstOrDefault(s => s.isActiveAndEnabled && s.IsInteractable());
            if (selectable != null)
            {
                var toggle = selectable as Toggle;
                string path = SceneObjects.Path(selectable.gameObject);
                var thrown = Frames.Guarded(() => ((IPointerClickHandler)selectable).OnPointerClick(new PointerEventData(EventSystem.current)));
                Result("clicked " + path + (toggle == null ? "" : toggle.isOn ? " (toggle on)" : " (toggle off)"), thrown);
                return;
            }

            if (buttons.Count > 0)
            {
                output.WriteLine("error: " + SceneObjects.Path(buttons[0].gameObject) + " is not interactable");
                return;
            }

            int dot = buttonName.LastIndexOf('.');
            if (dot > 0 && CallMethod(buttonName.Substring(0, dot), buttonName.Substring(dot + 1), Math.Max(nth, 1)))
            {
                return;
            }

            output.WriteLine("error: no active button or toggle named " + name + (dot > 0 ? ", nor an active component with that public method" : ""));
        }

        // The prefab's wiring, which isn't written: a public method with no parameters of an active component, by its type's name
        // (#N: of the Nth such component in the screen's order, as a list's cards repeat it); or the message that an asset's
        // animation or FSM sends it (SendMessage, which reaches a private method too).
        private bool CallMethod(string typeName, string methodName, int nth)
        {
            foreach (var go in SceneObjects.Active())
            {
                foreach (var c in go.GetComponents<Component>())
                {
                    var behaviour = c as Behaviour;
                    if ((c.GetType().Name != typeName && c.GetType().FullName != typeName) || (behaviour != null && !behaviour.isActiveAndEnabled))
                    {
                        continue;
                    }

                    var method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    if (method != null && --nth == 0)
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
                go = SceneObjects.Active().FirstOrDefault(o => SceneObjects.Matches(o, name));
                if (go == null)
                {
                    output.WriteLine("error: no active object named " + name);
                    return;
                }
            }

            string tapped = "tapped " + (go == null ? "the screen" : SceneObjects.Path(go));
            Result(tapped, Frames.Guarded(() => Touches.Tap(go)));
        }

        // "press NAME [X Z]": a long press on a world object (then dragged to the ground point X, Z, before it is lifted);
        // "drag NAME X Z": a touch on the object dragged to the ground point. X and Z are world units (a grounds' cell is 10 units).
        private void Touch(string text, bool longPress)
        {
            string rest;
            string name = Take(text, out rest);
            string z;
            string x = Take(rest, out z);
            float px = 0f, pz = 0f;
            bool hasPoint = rest.Length > 0;
            if ((hasPoint || !longPress) && (!float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out px)
                || !float.TryParse(z, NumberStyles.Float, CultureInfo.InvariantCulture, out pz)))
            {
                output.WriteLine(Usage);
                return;
            }

            GameObject go = SceneObjects.Active().FirstOrDefault(o => SceneObjects.Matches(o, name));
            if (go == null)
            {
                output.WriteLine("error: no active object named " + name);
                return;
            }

            Vector3? point = hasPoint ? new Vector3(px, 0f, pz) : (Vector3?)null;
            string done = (longPress ? "long-pressed " : "dragged ") + SceneObjects.Path(go) + (hasPoint ? " to " + x + " " + z : "");
            Result(done, Frames.Guarded(() =>
            {
                if (longPress)
                {
                    Touches.LongPress(go, point);
                }
                else
                {
                    Touches.Drag(go, point.Value);
                }
            }));
        }

        // NAME and TARGET as an object's name or path end, #N for the Nth of that name in the screen's order; a TARGET is
        // first a place to drop on of that name (the screen names it [DropController]).
        private void Drag(string name, string targetName)
        {
            var go = Find(name, false);
            var target = Find(targetName, true);
            if (go == null || target == null)
            {
                output.WriteLine("error: no active object named " + (go == null ? name : targetName));
                return;
            }

            string dragged = "dragged " + SceneObjects.Path(go) + " to " + SceneObjects.Path(target);
            Result(dragged, Frames.Guarded(() => Touches.Drag(go, target)));
        }

        // "NAME X Z": a drag to a ground point, not to an object
        private static bool IsGroundPoint(string text)
        {
            var words = text.Split(' ');
            float number;
            return words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static GameObject Find(string name, bool dropPlace)
        {
            int nth;
            int hash = name.LastIndexOf('#');
            if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out nth) || nth < 1)
            {
                nth = 1;
                hash = name.Length;
            }

            var found = SceneObjects.Active().Where(o => SceneObjects.Matches(o, name.Substring(0, hash))).ToList();
            var places = found.Where(o => o.GetComponents<Evmefen.Framework.Presentation.DropController>().Length > 0).ToList();
            return (dropPlace && places.Count > 0 ? places : found).Skip(nth - 1).FirstOrDefault();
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

// Stand-in for Unity's Input: no input unless a caller sets it (SetMouse, SetTouches: stand-in only).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly List<Touch> touches = new List<Touch>();
        private static bool mouseDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can be down in this stub, while Unity also reports the right (1) and
            // middle (2) buttons.
            return button == 0 && mouseDown;
        }

        public static void SetMouse(Vector3 position, bool down)
        {
            mousePosition = position;
            mouseDown = down;
        }

        public static void SetTouches(params Touch[] current)
        {
            touches.Clear();
            touches.AddRange(current);
        }

        internal static void Reset()
        {
            touches.Clear();
            mouseDown = false;
            mousePosition = Vector3.zero;
        }
    }
}

// The stand-in player for Unity's part: `tap`, a touch on a world object (or on the empty screen), delivered the way a touch reaches the game.
namespace Prilaza.Player
{
    using System;
    using System.Collections;
    using System.Reflection;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public static class Touches
    {
        // A finger held this long before it moves: longer than a press and hold waits (PressAndHoldDragController: 1 s).
        private const float HoldSeconds = 1.5f;

        // While the touch is delivered, the mouse is down on the object's screen point and a raycast hits the object:
        // pointer down and OnMouseDown, the TouchKit recognizers (which find the object by raycast), then pointer up and click, OnMouseUp(AsButton).
        public static void Tap(GameObject go)
        {
            Touch(go, null, TouchKit.Tap, true);
        }

        // A touch held on the object until long presses are recognized, then lifted (no click); with a point, dragged there before.
        public static void LongPress(GameObject go, Vector3? point)
        {
            Touch(go, point, point == null ? (Action<Vector2>)TouchKit.LongPress : TouchKit.LongPressAndPan, false);
        }

        // A touch on the object dragged to a world point on it (the ground under the finger), then lifted (no click).
        public static void Drag(GameObject go, Vector3 point)
        {
            Touch(go, point, TouchKit.Pan, false);
        }

        private static void Touch(GameObject go, Vector3? point, Action<Vector2> gesture, bool click)
        {
            var position = ScreenPoint(go);
            var data = new PointerEventData(EventSystem.current) { position = position };
            Physics.TouchedObject = go;
            Input.SetMouse(position, true);
            try
            {
                if (go != null)
                {
                    Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                    Message(go, "OnMouseDown");
                }

                Physics.TouchedPoint = point;
                gesture(position);
                Input.SetMouse(position, false);
                if (go != null)
                {
                    Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    if (click)
                    {
                        Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
                    }

                    Message(go, "OnMouseUp");
                    if (click)
                    {
                        Message(go, "OnMouseUpAsButton");
                    }
                }
            }
            finally
            {
                Physics.TouchedObject = null;
                Physics.TouchedPoint = null;
                Input.SetMouse(position, false);
            }
        }

        // As Unity's input module delivers a drag: pointer down on the object, held (as long as a press and hold waits), begin
        // drag, drag over the target (a UI raycast hits it meanwhile), then pointer up and end drag there.
        public static void Drag(GameObject go, GameObject target)
        {
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(go) };
            Input.SetMouse(data.position, true);
            try
            {
                Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                Frames.RunFor(HoldSeconds);
                data.dragging = true;
                Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
                EventSystem.HoveredObject = target;
                data.position = ScreenPoint(target);
                Input.SetMouse(data.position, true);
                Send<IDragHandler>(go, h => h.OnDrag(data));
                Frames.RunFor(Frames.Step);
                Input.SetMouse(data.position, false);
                Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
            }
            finally
            {
                EventSystem.HoveredObject = null;
                Input.SetMouse(data.position, false);
            }
        }

        // The object's point on the screen, or the screen's middle when it is off the screen (or for a tap on no object).
        private static Vector2 ScreenPoint(GameObject go)
        {
            var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
            if (go == null)
            {
                return middle;
            }

            var point = Camera.main.WorldToScreenPoint(go.transform.position);
            bool onScreen = point.z > 0f && point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height;
            return onScreen ? new Vector2(point.x, point.y) : middle;
        }

        // As Unity's event system: the nearest object upwards from the touched one that handles the event gets it.
        private static void Send<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                bool handled = false;
                foreach (var c in t.gameObject.GetComponents<Component>())
                {
                    var behaviour = c as Behaviour;
                    if (c is T && (behaviour == null || behaviour.isActiveAndEnabled))
                    {
                        handled = true;
                        call((T)(object)c);
                    }
                }

                if (handled)
                {
                    return;
                }
            }
        }

        // As Unity's mouse messages: the method of that name (any visibility) on each active behaviour of the object.
        private static void Message(GameObject go, string name)
        {
            foreach (var behaviour in go.GetComponents<MonoBehaviour>())
            {
                for (var type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        if (behaviour.isActiveAndEnabled)
                        {
                            var result = method.Invoke(behaviour, null);
                            if (result is IEnumerator)
                            {
                                behaviour.StartCoroutine((IEnumerator)result);
                            }
                        }

                        break;
                    }
                }
            }
        }
    }
}

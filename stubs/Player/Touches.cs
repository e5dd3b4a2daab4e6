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
        // While the touch is delivered, the mouse is down on the object's screen point and a raycast hits the object:
        // pointer enter (a touch enters where it lands), pointer down and OnMouseDown, the TouchKit recognizers (which find the object by raycast), then pointer up, click and exit, OnMouseUp(AsButton).
        public static void Tap(GameObject go)
        {
            var position = ScreenPoint(go);
            var data = new PointerEventData(EventSystem.current) { position = position };
            Physics.TouchedObject = go;
            Input.SetMouse(position, true);
            try
            {
                if (go != null)
                {
                    Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(data));
                    Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
                    Message(go, "OnMouseDown");
                }

                TouchKit.Tap(position);
                Input.SetMouse(position, false);
                if (go != null)
                {
                    Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
                    Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
                    Send<IPointerExitHandler>(go, h => h.OnPointerExit(data));
                    Message(go, "OnMouseUp");
                    Message(go, "OnMouseUpAsButton");
                }
            }
            finally
            {
                Physics.TouchedObject = null;
                Input.SetMouse(position, false);
            }
        }

        // A drag of one object onto another, as Unity's event system delivers it: begin drag, drag over the target
        // (a UI raycast at the pointer hits the target), end drag there.
        public static void Drag(GameObject go, GameObject onto)
        {
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(go), dragging = true };
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            EventSystem.PointedObject = onto;
            try
            {
                data.position = ScreenPoint(onto);
                Send<IDragHandler>(go, h => h.OnDrag(data));
                Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
            }
            finally
            {
                EventSystem.PointedObject = null;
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

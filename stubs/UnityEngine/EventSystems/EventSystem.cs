// Stand-in for Unity's EventSystem: the current one (made on first ask, as every UI scene has one); its raycasts hit nothing, except the object that a drag points at while the player delivers it (PointedObject, stand-in only).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current
        {
            get
            {
                var found = (EventSystem)FindObjectOfType(typeof(EventSystem));
                return found ?? new GameObject("EventSystem").AddComponent<EventSystem>();
            }
        }

        // Stand-in only: while the player delivers a drag onto this object, a UI raycast hits it.
        public static GameObject PointedObject { get; set; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (PointedObject != null && PointedObject.activeInHierarchy)
            {
                raycastResults.Add(new RaycastResult { gameObject = PointedObject });
            }
        }
    }
}

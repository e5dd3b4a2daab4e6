// Stand-in for Unity's EventSystem: the current one (made on first ask, as every UI scene has one); its raycasts hit nothing,
// except the object that a drag is over while the player delivers it (HoveredObject, stand-in only).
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

        // Stand-in only: while the player delivers a drag over this object, a UI raycast hits it.
        public static GameObject HoveredObject { get; set; }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (HoveredObject != null && HoveredObject.activeInHierarchy)
            {
                raycastResults.Add(new RaycastResult { gameObject = HoveredObject });
            }
        }
    }
}

// Stand-in for Unity's EventSystem: the current one (made on first ask, as every UI scene has one); its raycasts hit nothing.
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

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
        }
    }
}

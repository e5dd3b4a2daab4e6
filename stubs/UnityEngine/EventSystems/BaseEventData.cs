// Stand-in for Unity's BaseEventData and PointerEventData: what a pointer event carries.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// Argument ignored here; Unity keeps the event system.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public int pointerId { get; set; }

        public Vector2 position { get; set; }

        public bool dragging { get; set; }
    }
}

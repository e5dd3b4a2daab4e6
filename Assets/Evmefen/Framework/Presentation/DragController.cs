/*
 * A drag handle that starts moving its object when a drag begins, unless it is disabled or the
 * pointer id is above zero. In either of those cases the drag is passed to scrollRect, if there is
 * one, so a surrounding list can still scroll. While disabled, a pointer down calls
 * OnDragDisabled. scrollRect, startDragPosition, dragStarted and StartDrag come from
 * BaseDragController.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Evmefen.Framework.Presentation
{
    /// <summary>
    /// Drags its object as soon as the drag begins; while disabled, a touch calls OnDragDisabled instead.
    /// </summary>
    public class DragController : BaseDragController, IPointerDownHandler
    {
        public bool IsDisabled;
        public UnityAction OnDragDisabled;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (IsDisabled && OnDragDisabled != null)
            {
                OnDragDisabled();
            }
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            // Only pointer ids of zero or below start a drag. Any other pointer, like a disabled
            // handle, hands the gesture to the scroll view.
            if (IsDisabled || eventData.pointerId > 0)
            {
                if (scrollRect != null)
                {
                    scrollRect.OnBeginDrag(eventData);
                }
                return;
            }

            // The position is stored before StartDrag, so the start point is known once the drag
            // is underway.
            startDragPosition = transform.position;
            dragStarted = true;
            StartDrag();
        }
    }
}

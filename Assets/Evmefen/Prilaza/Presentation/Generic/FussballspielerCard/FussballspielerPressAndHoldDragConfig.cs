/*
 * Forwards pointer down and up events from a card to the nearest PressAndHoldDragController above
 * it in the hierarchy, and passes this object's Button along on release.
 */
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerPressAndHoldDragConfig : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {

        private Button button;
        private PressAndHoldDragController dragController;

        /// <summary>
        /// Looked up on first use and cached; a null result is looked up again on each access, and
        /// with no controller both events are ignored.
        /// </summary>
        private PressAndHoldDragController DragController
        {
            get
            {
                if (dragController == null)
                {
                    dragController = GetComponentInParent<PressAndHoldDragController>();
                }
                return dragController;
            }
        }

        /// <summary>
        /// Cached Button on this same object; it stays null if none is attached, and is handed to
        /// the controller as it is.
        /// </summary>
        private Button Button
        {
            get
            {
                if (button == null)
                {
                    button = transform.GetComponent<Button>();
                }
                return button;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (DragController == null)
            {
                return;
            }

            DragController.OnPointerDown(eventData);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (DragController == null)
            {
                return;
            }

            DragController.OnPointerUp(Button, eventData);
        }
    }
}

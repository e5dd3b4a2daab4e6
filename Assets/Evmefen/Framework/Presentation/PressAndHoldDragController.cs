/*
 * Lets a UI item be dragged only after it has been held for HoldTime seconds; shorter movements
 * are passed on to an enclosing scroll view. OnPointerDown starts a countdown coroutine that, when
 * it completes, starts the drag through the base class and OnBeginDrag, and OnPointerUp cancels a
 * pending countdown. While dragging, OnDrag tracks the drop target under the pointer and sends it
 * hover and hover-leave events. countdownStarted stops a second countdown from starting for the
 * same press.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.PublishSubscribe;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Platform.Sound;

namespace Evmefen.Framework.Presentation
{
    public class PressAndHoldDragController : BaseDragController
    {

        public float HoldTime = 1.0f;

        private bool countdownStarted;

        private Coroutine pressDownCoroutine;

        public override void OnBeginDrag(PointerEventData eventData)
        {
            // Unity gives mouse pointers negative ids and touches ids from 0, so only the mouse
            // and the first touch can start a drag.
            if (eventData.pointerId > 0)
            {
                return;
            }

            startDragPosition = this.transform.position;
            dragStarted = true;

            if(scrollRect != null)
            {
               // Forwarded so the scroll view still scrolls.
               scrollRect.OnBeginDrag(eventData); 
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);

            IsSelected = false;
            countdownStarted = false;
        }

        public override void OnDrag(PointerEventData eventData)
        {
            // Until the item is marked as dragged, movement scrolls the parent instead.
            if (!isDragged)
            {
                IsSelected = true;
                if (scrollRect != null)
                {
                    scrollRect.OnDrag(eventData);
                }
                return;
            }

            IsSelected = false;
            currentPosition = eventData.position;

            DropController dropController = GetReceiver();
            // When the pointer moves to another target, or off every target, the previous target
            // gets a leave event first.
            if (lastHovered != null && lastHovered != dropController)
            {
                lastHovered.HoverLeaveEvent(gameObject);
            }
            if (dropController != null)
            {
                dropController.HoverEvent(gameObject);
            }
            lastHovered = dropController;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!countdownStarted)
            {
                pressDownCoroutine = StartCoroutine(PressCountdown(eventData));
                countdownStarted = true;
            }
        }

        public void OnPointerUp(Button button, PointerEventData eventData)
        {
            if (countdownStarted)
            {
                countdownStarted = false;
                StopCoroutine(pressDownCoroutine);
            }

            // A release without a drag in progress clicks the button only if the hold finished. A
            // quick tap leaves dragStarted false and ends without a click.
            if (!eventData.dragging)
            {
                if (dragStarted)
                {
                    button.onClick.Invoke();
                }
                OnEndDrag(eventData);
            }
            dragStarted = false;
        }

        private IEnumerator PressCountdown(PointerEventData eventData)
        {
            // eventData is the object captured at the press, so OnBeginDrag still applies its
            // pointer id check.
            yield return new WaitForSeconds(HoldTime);
            StartDrag();
            OnBeginDrag(eventData);
        }
    }
}

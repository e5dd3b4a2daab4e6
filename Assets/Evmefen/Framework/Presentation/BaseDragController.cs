/*
 * Drags its GameObject under the pointer and offers it to DropControllers hit by a UI raycast.
 * Subclasses decide in OnBeginDrag whether to call StartDrag. Until then, drag events go on to the
 * enclosing ScrollRect so the list still scrolls. While dragging, each drag event moves the
 * object, sends hover and hover-leave to the drop targets, and the end of the drag snaps the
 * object back and reports success or failure. Every drag end raises DragControllerEvents.EndDrag
 * on the event system.
 */
using System.Collections.Generic;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evmefen.Framework.Presentation
{
    /// <summary>
    /// Drags its object over the screen to a DropController; a drag that has not started goes on to the scroll view around it.
    /// </summary>
    public abstract class BaseDragController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public UnityAction OnStartDrag;
        public UnityAction OnDropFail;
        /// <summary>
        /// Receives the DropController's GameObject that accepted the drop.
        /// </summary>
        public UnityAction<GameObject> OnDropSuccessful;

        /// <summary>
        /// The nearest ScrollRect above this object, or null when there is none.
        /// </summary>
        protected ScrollRect scrollRect;
        /// <summary>
        /// Where the object snaps back to when the drag ends.
        /// </summary>
        protected Vector3 startDragPosition;
        /// <summary>
        /// Pointer position from the last drag event; Update applies it, and GetReceiver raycasts
        /// from it.
        /// </summary>
        protected Vector2 currentPosition;
        protected bool dragStarted;
        /// <summary>
        /// True only between StartDrag and OnEndDrag.
        /// </summary>
        protected bool isDragged;
        /// <summary>
        /// The drop target hovered at the last drag event, kept so it can get a hover-leave.
        /// </summary>
        protected DropController lastHovered;

        public bool IsSelected { get; set; }

        public void Awake()
        {
            // Looked up once in Awake, so a later change of parent is not picked up.
            scrollRect = GetComponentInParent<ScrollRect>();
        }

        public void Update()
        {
            if (isDragged)
            {
                // The position is applied in Update, once per frame, rather than in OnDrag.
                transform.position = currentPosition;
            }
        }

        public void StartDrag()
        {
            isDragged = true;
            // currentPosition is seeded so the first Update does not move the object.
            currentPosition = transform.position;

            if (OnStartDrag != null)
            {
                OnStartDrag();
            }
        }

        public abstract void OnBeginDrag(PointerEventData eventData);

        public virtual void OnDrag(PointerEventData eventData)
        {
            // Until StartDrag is called, the drag is forwarded so the surrounding list scrolls.
            if (!isDragged)
            {
                if (scrollRect != null)
                {
                    scrollRect.OnDrag(eventData);
                }
                return;
            }

            currentPosition = eventData.position;

            DropController dropController = GetReceiver();
            // The previous target gets a hover-leave only when the pointer moves to another target
            // or to none; the current target gets a hover on every drag event.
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

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!isDragged)
            {
                if (scrollRect != null)
                {
                    scrollRect.OnEndDrag(eventData);
                }
                // EndDrag is raised on this path too, so listeners see the end of every drag.
                IoC.Get<IEventSystem>().Notify(DragControllerEvents.EndDrag);
                return;
            }

            isDragged = false;
            // The object snaps back whether or not the drop succeeds.
            transform.position = startDragPosition;

            DropController dropController = GetReceiver();
            if (lastHovered != null && lastHovered != dropController)
            {
                lastHovered.HoverLeaveEvent(gameObject);
            }
            lastHovered = null;

            // A target that returns false from DropEvent counts as a failed drop, the same as no
            // target at all.
            if (dropController != null && dropController.DropEvent(gameObject))
            {
                if (OnDropSuccessful != null)
                {
                    OnDropSuccessful(dropController.gameObject);
                }
            }
            else if (OnDropFail != null)
            {
                OnDropFail();
            }

            IoC.Get<IEventSystem>().Notify(DragControllerEvents.EndDrag);
        }

        protected DropController GetReceiver()
        {
            var eventData = new PointerEventData(EventSystem.current);
            eventData.position = currentPosition;
            var results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);

            foreach (var result in results)
            {
                var dropController = result.gameObject.GetComponentInParent<DropController>();
                // The object itself and disabled targets are skipped; the first valid hit in
                // raycast order wins.
                if (dropController != null && dropController.gameObject != gameObject && !dropController.IsDisabled)
                {
                    return dropController;
                }
            }

            // Null when nothing under the pointer accepts drops.
            return null;
        }
    }
}

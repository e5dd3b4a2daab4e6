/*
 * A drop target that raises one of five optional callbacks for hover, hover leave and drop. The
 * caller reports the dragged object to it. For hover and drop, the result of CheckValidDrop
 * decides whether the valid or the invalid callback fires, and DropEvent also returns that result
 * to the caller. Callbacks that are not set are skipped.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Evmefen.Framework.Presentation
{
    /// <summary>
    /// A place that a dragged object can be dropped on; CheckValidDrop says which objects it takes.
    /// </summary>
    public class DropController : MonoBehaviour
    {
        public bool IsDisabled;
        public Func<GameObject, bool> CheckValidDrop;

        public UnityAction<GameObject> OnHover;
        public UnityAction<GameObject> OnHoverInvalid;
        public UnityAction<GameObject> OnHoverLeave;
        public UnityAction<GameObject> OnDrop;
        public UnityAction<GameObject> OnDropInvalid;

        public void HoverEvent(GameObject dragged)
        {
            // The same validity check chooses the callback here and in DropEvent, so hover
            // feedback matches the outcome of a later drop.
            Raise(IsValid(dragged) ? OnHover : OnHoverInvalid, dragged);
        }

        public void HoverLeaveEvent(GameObject dragged)
        {
            Raise(OnHoverLeave, dragged);
        }

        /// <summary>
        /// Returns whether the drop was accepted, so the dragging side can react, for example by
        /// moving the object back on false.
        /// </summary>
        public bool DropEvent(GameObject dragged)
        {
            var valid = IsValid(dragged);
            Raise(valid ? OnDrop : OnDropInvalid, dragged);
            return valid;
        }

        private bool IsValid(GameObject dragged)
        {
            // With no check assigned, every object is accepted.
            return CheckValidDrop == null || CheckValidDrop(dragged);
        }

        /// <summary>
        /// Skips callbacks that are not assigned, so a target only needs to set the events it uses.
        /// </summary>
        private static void Raise(UnityAction<GameObject> action, GameObject dragged)
        {
            if (action != null)
            {
                action(dragged);
            }
        }
    }
}

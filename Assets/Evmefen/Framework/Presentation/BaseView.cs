/*
 * Shows and hides a screen's game object and reports to the event system. Show activates the
 * object and starts a coroutine that notifies ShowEnded one frame later. Hide either deactivates
 * the object and calls the callback at once, or first waits one frame in a coroutine and then
 * hides without a transition. Close only notifies Closed. The event system and localisation are
 * looked up through IoC on every read and are never cached.
 */
using System;
using System.Collections;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Framework.Presentation
{
    /// <summary>
    /// The view of a screen: shows and hides it and reports to its workflow through the event system.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        /// <summary>
        /// Resolved through IoC each time it is read, so it always returns whatever instance is
        /// currently registered.
        /// </summary>
        public IEventSystem EventSystem
        {
            get
            {
                return IoC.Get<IEventSystem>();
            }
        }

        public ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }

        public bool PreventTransition { get; set; }

        public virtual void Show()
        {
            this.gameObject.SetActive(true);
            this.StartCoroutine(this.ShowTransition());
        }

        public virtual void Hide(Action onHideEnded, bool isTransitionAvailable)
        {
            // The transition needs a running coroutine, and Unity cannot start one on an inactive
            // object, so an inactive view takes the immediate branch.
            if (isTransitionAvailable && this.gameObject.activeInHierarchy)
            {
                this.StartCoroutine(this.HideTransition(onHideEnded));
                return;
            }

            this.gameObject.SetActive(false);

            if (onHideEnded != null)
            {
                onHideEnded();
            }
        }

        private IEnumerator HideTransition(Action onHideEnded)
        {
            yield return null;
            // Passing false sends the second call down the immediate branch, so the object is
            // deactivated and onHideEnded runs exactly once, one frame later.
            this.Hide(onHideEnded, false);
        }

        private IEnumerator ShowTransition()
        {
            // Waiting one frame lets the activation from Show take effect before listeners hear
            // ShowEnded.
            yield return null;
            this.EventSystem.Notify(PresentationEvents.ShowEnded);
        }

        public virtual void Close()
        {
            this.EventSystem.Notify(PresentationEvents.Closed);
        }
    }
}

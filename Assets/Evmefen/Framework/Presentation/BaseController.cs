/*
 * Base controller of a screen, placed in that screen's scene. A workflow calls Init first and then
 * Show, Hide, Exit and the lock and activate methods, which act on the serialized view and an
 * optional CanvasGroup. The controller can also register its scene for a ScreenTyp and its
 * GameObject for a guid, so other code can look them up. Subclasses override the virtual steps to
 * add screen behaviour.
 */
using System;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Evmefen.Framework.Presentation
{
    /// <summary>
    /// The controller of a screen, found in the screen's scene: holds its view and does what its workflow asks.
    /// </summary>
    public class BaseController<TView> : MonoBehaviour, IController where TView : BaseView
    {
        /// <summary>
        /// Assigned in the Inspector; most members use it without a null check.
        /// </summary>
        [SerializeField]
        protected TView view;

        /// <summary>
        /// Set by Init and null when there is no CanvasGroup, which makes Lock and Unlock do
        /// nothing.
        /// </summary>
        protected CanvasGroup canvasGroup;

        /// <summary>
        /// When set and a CanvasGroup exists, the screen is hidden by alpha and input blocking;
        /// otherwise the view's GameObject is switched off.
        /// </summary>
        protected bool useCanvasGroupToDeactivate;

        public IEventSystem EventSystem
        {
            get
            {
                // Resolved from IoC on every access.
                return IoC.Get<IEventSystem>();
            }
        }

        public bool PreventTransition
        {
            get { return this.view.PreventTransition; }
            set { this.view.PreventTransition = value; }
        }

        public virtual void Init()
        {
            // Must run before Lock, Unlock or the presentation methods, because they read
            // canvasGroup.
            this.canvasGroup = this.GetComponent<CanvasGroup>();
        }

        public virtual void Show()
        {
            this.view.Show();
        }

        public virtual void GetUiAdapter()
        {
        }

        public virtual void Hide(Action onHideEnded)
        {
            // When PreventTransition is set, the view hides without its transition.
            this.view.Hide(onHideEnded, !this.PreventTransition);
        }

        public virtual void Exit(Action onExitEnded)
        {
            // By default, exiting is just hiding; onExitEnded runs when hiding ends.
            this.Hide(onExitEnded);
        }

        public virtual void UnloadScene()
        {
            // Unloads the whole scene that holds this controller, including its view.
            SceneManager.UnloadSceneAsync(this.gameObject.scene);
        }

        public virtual void Lock()
        {
            this.SetInteractable(false);
        }

        public virtual void Unlock()
        {
            this.SetInteractable(true);
        }

        public BaseView GetView()
        {
            return this.view;
        }

        public virtual void ActivatePresentation()
        {
            this.SetPresentationActive(true);
        }

        public virtual void DeactivatePresentation()
        {
            this.SetPresentationActive(false);
        }

        public virtual void SetSortingOrder(int orderPosition)
        {
            // Requires a Canvas on the same GameObject.
            this.GetComponent<Canvas>().sortingOrder = orderPosition;
        }

        public void RegisterScreenTyp(ScreenTyp screenTyp)
        {
            // Links the screen type to this controller's scene.
            IoC.Get<IScreenTypToSceneProvider>().RegisterScreenTyp(screenTyp, this.gameObject.scene);
        }

        public void RegisterGuid(Guid guid)
        {
            // This makes the GameObject findable by ControllerLoader.FindSubController.
            IoC.Get<IGuidToGameObjectProvider>().RegisterGuid(guid, this.gameObject);
        }

        private void SetInteractable(bool interactable)
        {
            if (this.canvasGroup != null)
            {
                this.canvasGroup.interactable = interactable;
                // blocksRaycasts is cleared too, so clicks pass through to what lies underneath.
                this.canvasGroup.blocksRaycasts = interactable;
            }
        }

        private void SetPresentationActive(bool active)
        {
            if (this.useCanvasGroupToDeactivate && this.canvasGroup != null)
            {
                // With alpha 0 the objects stay active and keep running while unseen.
                this.canvasGroup.alpha = active ? 1 : 0;
                this.SetInteractable(active);
            }
            else
            {
                // Fallback when no CanvasGroup is used: the view's GameObject is switched on or
                // off.
                this.view.gameObject.SetActive(active);
            }
        }
    }
}

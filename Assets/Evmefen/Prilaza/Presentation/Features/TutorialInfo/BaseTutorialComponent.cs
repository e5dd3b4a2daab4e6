/*
 * Base for tutorial highlight components: subclasses decide in Evaluate whether to call
 * BuildComponent or ResetComponent for the current steps. BuildComponent sends the step's coach
 * and tooltip events. It then either reactivates the existing anchor object, or requests one by
 * name from ITutorialAnchorProvider, parents it under OwnTransform and lets the subclass finish it
 * through BuildComponentInternal. ResetComponent only hides the anchor, so a later build reuses
 * it, and destroying the component destroys the anchor.
 */
namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    using System;
    using System.Collections.Generic;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Tutorial;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;

    public abstract class BaseTutorialComponent : MonoBehaviour
    {
        [Header("Assign")]
        public ClientUiElements ButtonType;
        public string TutorialAnchorPrefab;

        public Transform OwnTransform;

        /// <summary>
        /// True from the start of anchor creation until the subclass's callback runs;
        /// BuildComponent calls made in between still send their events but start no second
        /// creation.
        /// </summary>
        private bool isCreatingProcess;

        public virtual bool IsComponentActive
        {
            get
            {
                // Uses activeSelf, so an anchor counts as active even when one of its parents is
                // inactive.
                return this.TutorialGameObject != null && this.TutorialGameObject.activeSelf;
            }
        }

        protected GameObject TutorialGameObject { get; set; }

        public abstract void Evaluate(List<TutorialSchritt> schritte);

        public virtual void SetupComponent()
        {
        }

        public void BuildComponent(TutorialSchritt schritt)
        {
            // Sent before the isCreatingProcess check, so these events go out on every call, even
            // while an anchor is still being created.
            if (schritt.Coach != null)
            {
                IoC.Get<IEventSystem>().Notify(schritt.Coach);
            }

            if (schritt.ToolTip != null)
            {
                IoC.Get<IEventSystem>().Notify(schritt.ToolTip);
            }

            if (this.isCreatingProcess)
            {
                return;
            }

            this.isCreatingProcess = true;

            if (this.TutorialGameObject != null)
            {
                this.TutorialGameObject.SetActive(true);
                this.isCreatingProcess = false;
            }
            else
            {
                if (string.IsNullOrEmpty(this.TutorialAnchorPrefab))
                {
                    Debug.LogError(
                        $"TutorialAnchor is missing: {this.GetType().Name}. On GameObject: {this.OwnTransform.name}");
                    return;
                }

                IoC.Get<ITutorialAnchorProvider>().Get(this.TutorialAnchorPrefab, createdTutorialAnchor =>
                {
                    if (createdTutorialAnchor == null)
                    {
                        return;
                    }

                    // worldPositionStays false keeps the anchor's local layout relative to
                    // OwnTransform.
                    createdTutorialAnchor.transform.SetParent(this.OwnTransform, false);
                    this.TutorialGameObject = createdTutorialAnchor;

                    this.BuildComponentInternal(m => { this.isCreatingProcess = false; });
                });
            }
        }

        public virtual void OnInteracted()
        {
        }

        public virtual void ResetComponent()
        {
            if (this.TutorialGameObject != null)
            {
                this.TutorialGameObject.SetActive(false);
            }
        }

        protected abstract void BuildComponentInternal(Action<GameObject> callback);

        protected void DestroyComponent()
        {
            if (this.TutorialGameObject != null)
            {
                Destroy(this.TutorialGameObject);
            }
        }

        private void OnDestroy()
        {
            this.DestroyComponent();
        }
    }
}

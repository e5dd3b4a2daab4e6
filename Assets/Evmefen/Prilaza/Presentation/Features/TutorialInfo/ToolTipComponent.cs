/*
 * Shows a tooltip instead of an arrow, and Evaluate is empty here. BuildComponentInternal asks the
 * tooltip provider for a tooltip object once and places it under the tutorial object's
 * AnchorContent child, or under the tutorial object itself. It passes the object to the callback,
 * then moves a child named Mask out to the tutorial object's parent; ResetComponent moves the mask
 * back. UpdateToolTipView fills the header and content with localized text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform.Loca;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class ToolTipComponent : BaseTutorialComponent
    {
        /// <summary>
        /// Passed to the tooltip provider when the tooltip is requested.
        /// </summary>
        public bool IsAnchorUp;
        /// <summary>
        /// Set on the first build request and not cleared in this class, so the provider is asked
        /// at most once per instance.
        /// </summary>
        private bool requested;
        /// <summary>
        /// The Mask child while it sits detached under the tutorial object's parent.
        /// </summary>
        private Transform mask;

        public TutorialToolTipView View
        {
            get
            {
                // Null while no tutorial object exists; otherwise it searches the whole hierarchy
                // below that object.
                return this.TutorialGameObject == null ? null : this.TutorialGameObject.GetComponentInChildren<TutorialToolTipView>();
            }
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
        }

        public override void ResetComponent()
        {
            base.ResetComponent();
            if (mask != null)
            {
                // Puts the mask back under the tutorial object; worldPositionStays false keeps its
                // local layout values.
                mask.SetParent(this.TutorialGameObject.transform, false);
            }
        }

        protected override void BuildComponentInternal(Action<GameObject> callback)
        {
            if (callback == null || requested)
            {
                return;
            }
            requested = true;
            IoC.Get<ITutorialToolTipProvider>().Get(this.IsAnchorUp, go =>
            {
                // Falls back to the tutorial object's root when there is no AnchorContent child.
                var anchorContentTransform = this.TutorialGameObject.transform.Find("AnchorContent") ?? this.TutorialGameObject.transform;
                go.transform.SetParent(anchorContentTransform, false);
                callback(go);

                mask = this.TutorialGameObject.transform.Find("Mask");
                if (mask != null)
                {
                    // Lifting Mask to the parent takes it out of the tutorial object's subtree, so
                    // it is no longer a child of that object.
                    mask.SetParent(this.TutorialGameObject.transform.parent, false);
                }
            });
        }

        protected void UpdateToolTipView(TutorialToolTip tip)
        {
            var view = this.View;
            // Header and content are localization keys from the tip, looked up through ILoca.
            view.Content.text = IoC.Get<ILoca>().Get(tip.ContentText);
            view.Header.text = IoC.Get<ILoca>().Get(tip.HeaderText);
            view.ShowEitherTopOrBottom(false);
        }
    }
}

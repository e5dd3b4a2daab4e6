/*
 * Shows a swipe-gesture hint on the training-collection field when a step targets this button
 * type, the field has more than one player slot, and not everything is collected. When the gesture
 * object is built, its canvas is sorted one above the canvas of the parent
 * TrainingAbholenController so it draws on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Features.TrainingAbholen;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingAbholenPanel")]
    public class TrainingAbholenPanel : SwipeGestureTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var spielfeld = OwnTransform.GetComponentInParent<TrainingAbholenSpielfeld>();
            if (schritt == null || spielfeld == null)
            {
                this.ResetComponent();
                return;
            }

            var ibCount = spielfeld.transform.GetComponentsInChildren<TrainingAbholenPlayerSlot>();
            // Zero or one slot resets; the single-slot case belongs to TrainingAbholenArrow.
            if (ibCount.Length <= 1)
            {
                this.ResetComponent();
                return;
            }

            if (!spielfeld.IsEverythingAbgeholt)
            {
                this.BuildComponent(schritt);
            }
            else
            {
                this.ResetComponent();
            }
        }

        /// <summary>
        /// Wraps the base build so the sorting order is set before the caller's callback receives
        /// the object.
        /// </summary>
        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            base.BuildComponentInternal(go =>
            {
                var tac = OwnTransform.GetComponentInParent<TrainingAbholenController>();
                var sourceCanvas = tac.GetComponent<Canvas>();
                // GetComponentInChildren also checks this object itself, so the first Canvas found
                // here or below is used.
                var ownCanvas = OwnTransform.GetComponentInChildren<Canvas>();
                // Example: a controller canvas at order 10 gives this canvas order 11.
                var order = sourceCanvas.sortingOrder + 1;
                ownCanvas.sortingOrder = order;

                callback(go);
            });
        }
    }
}

/*
 * Shows a tutorial arrow in the training-collection field only when a step targets this button
 * type, the field has exactly one player slot, and not everything has been collected.
 * TrainingAbholenPanel shows a swipe hint instead when there are several slots.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Features.TrainingAbholen;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingAbholenArrow")]
    public class TrainingAbholenArrow : PfeilTutorialComponent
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

            var anzIBs = spielfeld.transform.GetComponentsInChildren<TrainingAbholenPlayerSlot>();
            // Zero slots or two or more slots hide the arrow.
            if (anzIBs.Length != 1)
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
    }
}

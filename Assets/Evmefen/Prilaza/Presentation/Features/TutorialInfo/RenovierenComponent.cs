/*
 * Shows an arrow on the unlock view's button while the current step targets this component and the
 * view's FreischaltenButton object is active; in every other case the arrow is reset.
 */
using Evmefen.Prilaza.Presentation.Features.Freischaltung;
using Evmefen.Shared.Entities.Tutorial;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/RenovierenComponent")]
    public class RenovierenComponent : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            // Searches this object and its parents; without a FreischaltungView the arrow is
            // reset.
            var freischaltungView = OwnTransform.GetComponentInParent<FreischaltungView>();
            if (step == null || freischaltungView == null)
            {

                ResetComponent();
                return;
            }

            // activeSelf reads the object's own flag only, so an inactive parent hiding the button
            // does not stop the arrow.
            if (freischaltungView.FreischaltenButton.activeSelf)
            {
                BuildComponent(step);
            }
            else
            {
                ResetComponent();
            }
        }
    }
}

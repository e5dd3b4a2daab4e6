/*
 * Shows the arrow on the start button while the current step targets it and the Button on the same
 * object is interactable, and resets it otherwise.
 */
using Evmefen.Shared.Entities.Tutorial;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielStartenButtonComponent")]
    public class SpielStartenButtonComponent : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            // Only this object is searched; with no Button the arrow is reset.
            Button button = OwnTransform.GetComponent<Button>();
            if (step == null || button == null)
            {
                ResetComponent();
                return;
            }

            // Checked only when Evaluate runs, so a button that becomes interactable later needs
            // another call.
            if (button.IsInteractable())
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

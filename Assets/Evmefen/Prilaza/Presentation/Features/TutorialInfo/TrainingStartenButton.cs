/*
 * Shows a tutorial arrow on the training-start view while a step targets this button type and the
 * view's StartButton is interactable; otherwise the arrow is reset.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Prilaza.Presentation.Features.TrainingStarten;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingStartenButton")]
    public class TrainingStartenButton : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var view = OwnTransform.GetComponentInParent<TrainingStartenView>();
            if (schritt == null || view == null)
            {
                this.ResetComponent();
                return;
            }

            // The arrow follows the StartButton's interactable flag, not any button on this
            // object.
            if (view.StartButton.interactable)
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

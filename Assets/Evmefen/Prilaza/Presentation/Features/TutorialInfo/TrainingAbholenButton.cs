/*
 * Points a tutorial arrow at the training-collection view while its OK button is interactable. It
 * also closes the tutorial when this object's button is clicked while the arrow is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Presentation.Features.TrainingAbholen;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingAbholenButton")]
    public class TrainingAbholenButton : PfeilTutorialComponent
    {
        /// <summary>
        /// The listener checks IsComponentActive on each click, so clicks made while no arrow is
        /// shown send no event.
        /// </summary>
        public override void SetupComponent()
        {
            base.SetupComponent();
            // Uses the Button on this object, which is separate from the view's OkButton that
            // Evaluate checks.
            var button = this.GetComponent<Button>();
            if (button == null)
            {
                return;
            }
            button.onClick.AddListener(() =>
            {
                if (IsComponentActive)
                {
                    IoC.Get<IEventSystem>().Notify(ClientEvent.CloseTutorial);
                }
            });
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var view = OwnTransform.GetComponentInParent<TrainingAbholenView>();
            if (schritt == null || view == null)
            {
                this.ResetComponent();
                return;
            }

            // The arrow follows the interactable flag of the view's OkButton, not of this object's
            // button.
            if (view.OkButton.interactable)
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

/*
 * Shows a tutorial arrow on this object's Button while a step targets this component's button type
 * and the button is interactable, and hides it otherwise. The last step list is kept so the check
 * runs again when the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TextSpielBerichtErgebnisButton")]
    public class TextSpielBerichtErgebnisButton : PfeilTutorialComponent
    {
        /// <summary>
        /// Step list from the latest Evaluate call; it stays null until Evaluate has run once.
        /// </summary>
        private List<TutorialSchritt> lastSchritte;

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            lastSchritte = schritte;
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var button = OwnTransform.GetComponent<Button>();
            if (schritt == null || button == null)
            {
                this.ResetComponent();
                return;
            }

            if (button.IsInteractable())
            {
                this.BuildComponent(schritt);
            }
            else
            {
                this.ResetComponent();
            }
        }

        /// <summary>
        /// Reevaluates with the stored steps so the arrow matches the button's current state on
        /// enable; before any Evaluate it does nothing.
        /// </summary>
        new void OnEnable()
        {
            if (lastSchritte == null)
            {
                return;
            }
            Evaluate(lastSchritte);
        }
    }
}

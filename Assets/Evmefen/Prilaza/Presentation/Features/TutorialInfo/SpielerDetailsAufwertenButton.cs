/*
 * Arrow for the upgrade button. It is shown only while the button is interactable and the screen
 * provider returns a screen for ScreenTyp.SpielerDetails; otherwise it is reset.
 */
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielerDetailsAufwertenButton")]
    public class SpielerDetailsAufwertenButton : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            Button button = OwnTransform.GetComponent<Button>();
            if (step == null || button == null)
            {
                ResetComponent();
                return;
            }

            // Both conditions must hold. For example, an interactable button with no
            // SpielerDetails screen resets the arrow.
            if (button.IsInteractable() && HasMyTeamUIOpen())
            {
                BuildComponent(step);
            }
            else
            {
                ResetComponent();
            }
        }

        /// <summary>
        /// Resolves the provider from the container on each call and counts any non-null screen as
        /// open.
        /// </summary>
        private bool HasMyTeamUIOpen()
        {
            var provider = IoC.Get<IScreenTypToSceneProvider>();
            var scene = provider.GetScreen(Shared.Entities.ScreenTyp.SpielerDetails);
            return scene != null;
        }
    }
}

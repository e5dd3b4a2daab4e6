/*
 * Arrow for a result button that is built whenever the current step targets it, with no check on
 * the button's state; OnEnable repeats the check with the last list.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielErgebnisButton")]
    public class SpielErgebnisButton : PfeilTutorialComponent
    {
        /// <summary>
        /// Null until the first Evaluate, which makes OnEnable a no-op before then.
        /// </summary>
        List<TutorialSchritt> lastSchritte;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // The list is stored even when no step matches, so a re-enabled object is checked
            // against the same list and can show the arrow again.
            lastSchritte = schritte;
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            if (step == null)
            {
                ResetComponent();
                return;
            }

            BuildComponent(step);
        }

        void OnEnable()
        {
            if (lastSchritte == null) return;
            Evaluate(lastSchritte);
        }
    }
}

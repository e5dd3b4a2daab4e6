/*
 * Shows a tutorial arrow on a close button whenever a step targets this button type. Every click
 * of that button inside a TrainingsgebaeudeView closes the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingsGelaendeCloseComponent")]
    public class TrainingsGelaendeCloseComponent : PfeilTutorialComponent
    {
        public override void SetupComponent()
        {
            base.SetupComponent();
            Button btn = this.GetComponent<Button>();
            var trainingsgebaeudeView = OwnTransform.GetComponentInParent<TrainingsgebaeudeView>();
            // With no button or no surrounding TrainingsgebaeudeView, no listener is added, but
            // Evaluate still controls the arrow.
            if(btn == null || trainingsgebaeudeView == null)
            {
                return;
            }

            btn.onClick.AddListener(
                ()=>
                {
                    // Unlike TrainingAbholenButton, this sends the event whether or not the arrow
                    // is active.
                    IoC.Get<IEventSystem>().Notify(ClientEvent.CloseTutorial);
                }
            );
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            if(schritt == null)
            {
                this.ResetComponent();
                return;
            }

            // No further UI condition applies: the matching step alone decides.
            this.BuildComponent(schritt);
        }
    }
}

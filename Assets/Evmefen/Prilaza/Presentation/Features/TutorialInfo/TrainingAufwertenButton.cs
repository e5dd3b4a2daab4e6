/*
 * Shows a tutorial arrow on a training building's upgrade button when a step targets this button
 * type and the enclosing view's building has the unique id named in the step's precondition.
 */
using System.Collections.Generic;
using UnityEngine;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/TrainingAufwertenButton")]
    public class TrainingAufwertenButton : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            if (schritt == null)
            {
                this.ResetComponent();
                return;
            }

            // The view is not null-checked, so this component must sit under a
            // TrainingsgebaeudeView.
            var trainingsgebaeudeView = OwnTransform.GetComponentInParent<TrainingsgebaeudeView>();
            var buildingMatches = trainingsgebaeudeView.Gebaeude.UniqueId == schritt.Vorbedingung.GebaeudeUniqueId;
            if (buildingMatches)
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

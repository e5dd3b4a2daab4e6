/*
 * Shows the tutorial arrow on an upgrade-view button when a tutorial step focuses this component's
 * ButtonType and the step's precondition building has the same UniqueId as the model of the
 * enclosing AufwertenView; in every other case the arrow is hidden.
 */
namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    using System.Collections.Generic;
    using Evmefen.Prilaza.Presentation.Features.Aufwerten;
    using Evmefen.Shared.Entities.Tutorial;
    using UnityEngine;

    [AddComponentMenu("Prilaza/Tutorial/AufwertenViewButton")]
    public class AufwertenViewButton : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // Only the first step that matches ButtonType is considered.
            TutorialSchritt currentSchritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);

            if (currentSchritt == null)
            {
                this.ResetComponent();
                return;
            }

            var currentAufwertenView = this.OwnTransform.GetComponentInParent<AufwertenView>();
            bool builedForAufwerten = currentAufwertenView.AufwertenModel.Wrapper.UniqueId
                                      == currentSchritt.Vorbedingung.GebaeudeUniqueId;

            if (builedForAufwerten)
            {
                this.BuildComponent(currentSchritt);
            }
            else
            {
                this.ResetComponent();
            }
        }
    }
}

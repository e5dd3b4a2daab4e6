/*
 * Shows a tutorial arrow on the start or speed-up button of a construction-site view. Evaluate
 * takes the first step that focuses this ButtonType and the BaustelleBuildingStateHoverView above
 * OwnTransform, and builds the arrow only if that view shows the step's building. The start-button
 * variant shows when IsGebaeudeBuildedAndNotClaimed returns false and the completion button is not
 * interactable; the speed-up variant shows when it returns true. SetupComponent separately
 * collects the UniqueId of each hover view that FindObjectsOfType returns.
 */
namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    using System;
    using System.Collections.Generic;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
    using Evmefen.Shared.Entities.Tutorial;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;

    using static Evmefen.Shared.Entities.ClientUiElements;

    public class BaustelleComponent : PfeilTutorialComponent
    {
        public List<string> BuildingUniqueIds { get; private set; }

        public override void SetupComponent()
        {
            var foundComponents = FindObjectsOfType<BaustelleBuildingStateHoverView>();
            this.BuildingUniqueIds = new List<string>();

            for (int i = 0; i < foundComponents.Length; i++)
            {
                var component = foundComponents[i];
                this.BuildingUniqueIds.Add(component.UniqueId);
            }
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            TutorialSchritt currentSchritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            var foundKnownBaustelle = this.OwnTransform.GetComponentInParent<BaustelleBuildingStateHoverView>();

            // something is null - shut down -> return.
            if (currentSchritt == null || foundKnownBaustelle == null)
            {
                this.ResetComponent();
                return;
            }

            bool currentBuildingIsShown = this.IsMappedToBuilding(currentSchritt.Vorbedingung.GebaeudeUniqueId);

            // handle the fertigstellenbutton case: the uniqueId will match so cant be shortcutted by the fertigstellenButton field
            bool isFertigstellenButton = foundKnownBaustelle.FertigstellenButton.IsInteractable();

            // Example: with ButtonType HIGHLIGHT_BAUBESCHLEUNIGEN_BUTTON and this call returning
            // true, showBauBeschleunigenButton is true, so the arrow is built when the shown
            // building matches; a component with HIGHLIGHT_BAU_STARTEN_BUTTON resets in that same
            // state.
            bool guidedBuildingAvailableToBuild = IoC.Get<IGebaeudeRepository>().IsGebaeudeBuildedAndNotClaimed(
                currentSchritt.Vorbedingung.GebaeudeUniqueId);
            bool showBauStartenButton = !guidedBuildingAvailableToBuild
                                        && this.ButtonType == HIGHLIGHT_BAU_STARTEN_BUTTON;
            bool showBauBeschleunigenButton = guidedBuildingAvailableToBuild
                                              && this.ButtonType == HIGHLIGHT_BAUBESCHLEUNIGEN_BUTTON;

            // A ButtonType other than these two never gets an arrow, since both show flags require
            // one of them.
            bool showBauStartenOverlay = currentBuildingIsShown
                                         && showBauStartenButton != false
                                         && !isFertigstellenButton;

            bool showBauBeschleunigenOverlay = currentBuildingIsShown
                                               && showBauBeschleunigenButton;

            if (showBauStartenOverlay || showBauBeschleunigenOverlay)
            {
                this.BuildComponent(currentSchritt);
            }
            else
            {
                this.ResetComponent();
            }
        }

        private bool IsMappedToBuilding(string id)
        {
            var foundKnownBaustelle = this.OwnTransform.GetComponentInParent<BaustelleBuildingStateHoverView>();
            // OrdinalIgnoreCase matches ids regardless of letter case. The hover view is looked up
            // again here, and Evaluate calls this only after checking that it is not null.
            return foundKnownBaustelle.UniqueId.Equals(id, StringComparison.OrdinalIgnoreCase);
        }
    }
}

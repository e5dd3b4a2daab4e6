/*
 * Shows a tutorial arrow on a construction site's completion control when a step focuses this
 * ButtonType, the BaustelleBuildingStateHoverView above OwnTransform shows the step's building,
 * and IsGebaeudeInBau reports that building as under construction; otherwise the arrow is hidden.
 */
namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    using System;
    using System.Collections.Generic;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
    using Evmefen.Shared.Entities.Tutorial;
    using Evmefen.Shared.InversionOfControl;

    public class BaustelleFertigstellenComponent : PfeilTutorialComponent
    {
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            TutorialSchritt currentSchritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            // GetComponentInParent searches this object and its ancestors, so the component must
            // sit inside a construction-site view to ever show its arrow.
            var foundKnownBaustelle = this.OwnTransform.GetComponentInParent<BaustelleBuildingStateHoverView>();

            // something is null - shut down -> return.
            if (currentSchritt == null || foundKnownBaustelle == null)
            {
                this.ResetComponent();
                return;
            }

            // does the current displayed baustelle have the specific uniqueId?
            bool isBuildingInProgress = IoC.Get<IGebaeudeRepository>().IsGebaeudeInBau(
                currentSchritt.Vorbedingung.GebaeudeUniqueId);
            bool showinBaustelleView = this.IsMappedToBuilding(currentSchritt.Vorbedingung.GebaeudeUniqueId);

            // Both checks use the step's building id, which IsMappedToBuilding compares
            // case-insensitively with the hover view's UniqueId.
            if (showinBaustelleView && isBuildingInProgress != false)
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
            return foundKnownBaustelle.UniqueId.Equals(id, StringComparison.OrdinalIgnoreCase);
        }
    }
}

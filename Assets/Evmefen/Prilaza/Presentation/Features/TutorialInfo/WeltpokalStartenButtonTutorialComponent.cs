/*
 * Arrow tutorial component for a button under a WeltpokalController. The arrow is built only when
 * a step focuses on its ButtonType and the controller's WeltpokalSaisonAbschliessenStatus is
 * anything but Ok. A missing step, a missing controller or an Ok status resets it.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class WeltpokalStartenButtonTutorialComponent : PfeilTutorialComponent
    {

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var weltpokal = this.OwnTransform.GetComponentInParent<WeltpokalController>();
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            if (schritt == null || weltpokal == null)
            {
                this.ResetComponent();
                return;
            }
            if (weltpokal.WeltpokalSaisonAbschliessenStatus != WeltpokalSaisonAbschliessenStatus.Ok)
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

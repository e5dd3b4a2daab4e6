/*
 * Tooltip for the strength area of the player details. It shows only when the step targets
 * ButtonType and the XP, strength and TP tooltip components all sit under the same parent. The
 * step's tooltip is stored and applied once the base delivers the tooltip object.
 */
using Evmefen.Shared.Entities.Tutorial;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielerDetailsStaerkeComponent")]
    public class SpielerDetailsStaerkeComponent : ToolTipComponent
    {
        private TutorialToolTip tooltip;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            // The three lookups search the shared parent and its active children, and the strength
            // lookup can match this component itself.
            var xpComponent = OwnTransform.parent.GetComponentInChildren<SpielerDetailsXPComponent>();
            var staerkeComponent = OwnTransform.parent.GetComponentInChildren<SpielerDetailsStaerkeComponent>();
            var tpComponent = OwnTransform.parent.GetComponentInChildren<SpielerDetailsTPComponent>();
            if (step == null || xpComponent == null || tpComponent == null || staerkeComponent == null)
            {

                ResetComponent();
                return;
            }
            // Read by the callback when delivery happens, so a repeated Evaluate before then
            // replaces it.
            tooltip = step.ToolTip;
            BuildComponent(step);
        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            base.BuildComponentInternal((go) =>
            {
                callback(go);
                // Applied after the callback, once the object has been handed on.
                UpdateToolTipView(tooltip);
            });
        }

    }
}

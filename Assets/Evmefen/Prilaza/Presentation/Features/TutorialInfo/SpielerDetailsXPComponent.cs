/*
 * Tooltip for the XP area of the player details. It builds when the step targets ButtonType and
 * both the TP and strength tooltip components are present under the same parent. The step's
 * tooltip is applied when the object is delivered.
 */
using Evmefen.Shared.Entities.Tutorial;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielerDetailsXPComponent")]
    public class SpielerDetailsXPComponent : ToolTipComponent
    {
        private TutorialToolTip tooltip;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            // Searches the parent and its active children; a sibling on an inactive object counts
            // as missing and resets this tooltip.
            var tpComponent = OwnTransform.parent.GetComponentInChildren<SpielerDetailsTPComponent>();
            var staerkeComponent = OwnTransform.parent.GetComponentInChildren<SpielerDetailsStaerkeComponent>();


            if (step == null || tpComponent == null || staerkeComponent == null)
            {

                ResetComponent();
                return;
            }
            // The field is read inside the callback, so the most recent Evaluate decides which
            // tooltip is shown.
            tooltip = step.ToolTip;
            BuildComponent(step);
        }


        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            base.BuildComponentInternal((go) =>
            {
                callback(go);
                // Updated after the callback has received the delivered object.
                UpdateToolTipView(tooltip);
            });
        }

    }
}

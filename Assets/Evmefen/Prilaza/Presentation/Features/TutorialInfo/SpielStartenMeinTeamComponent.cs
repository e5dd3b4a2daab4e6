/*
 * Tooltip for the own-team area of the match start screen. It builds only when the step matches
 * and all three sibling tooltip components are present under one parent. The step's tooltip is
 * stored and written into the view inside the delivery callback.
 */
using Evmefen.Shared.Entities.Tutorial;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielStartenMeinTeamComponent")]
    public class SpielStartenMeinTeamComponent : ToolTipComponent
    {
        private TutorialToolTip tooltip;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);

            // These lookups include the parent and its active children only; any missing one
            // resets this tooltip.
            var spielInfo = OwnTransform.parent.GetComponentInChildren<SpielStartenSpielInfoComponent>();;
            var meinTeam = OwnTransform.parent.GetComponentInChildren<SpielStartenMeinTeamComponent>(); ;
            var gegner = OwnTransform.parent.GetComponentInChildren<SpielStartenGegnerComponent>(); ;

            if (step == null || spielInfo == null || meinTeam == null || gegner == null)
            {
                ResetComponent();
                return;
            }
            // Stored before building because the callback may run later, and it reads whatever
            // value the field holds at that time.
            tooltip = step.ToolTip;
            BuildComponent(step);
        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            base.BuildComponentInternal((go) =>
            {
                callback(go);
                // The view is filled only after the callback, so no tooltip text is applied if
                // nothing is delivered.
                UpdateToolTipView(tooltip);
            });
        }
    }
}

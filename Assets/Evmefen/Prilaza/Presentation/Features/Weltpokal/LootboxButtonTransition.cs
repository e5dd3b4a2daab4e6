/*
 * Button that runs its normal transition and also forwards selection states to a separate Animator
 * as triggers named after each state. Pressed and Selected first clear a pending Highlighted
 * trigger so it does not fire after them. Disabled sets no trigger at all.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class LootboxButtonTransition : Button
    {
        public Animator TargetAnimtaor;

        protected override void DoStateTransition(Button.SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);

            switch (state)
            {
                case Button.SelectionState.Normal:
                case Button.SelectionState.Highlighted:
                    this.TargetAnimtaor.SetTrigger(state.ToString());
                    break;
                case Button.SelectionState.Pressed:
                case Button.SelectionState.Selected:
                    this.TargetAnimtaor.ResetTrigger("Highlighted");
                    this.TargetAnimtaor.SetTrigger(state.ToString());
                    break;
            }
        }
    }
}

/*
 * Tutorial tooltip component that sits under a WeltpokalStufeView. It is built only when a step
 * focuses on its ButtonType and the same stage view also contains a WeltpokalPunkteComponent and a
 * WeltpokalVerbleibendeSpieleComponent. Otherwise it is reset. The step's tooltip data is stored
 * and applied once the base build hands back its object.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/WeltpokalBelohnungComponent")]
    public class WeltpokalBelohnungComponent : ToolTipComponent
    {
        /// <summary>
        /// Set in Evaluate just before BuildComponent and read later in the build callback.
        /// </summary>
        private TutorialToolTip tooltip;

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // Find focus button

            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);

            var weltpokalStufeView = this.OwnTransform.GetComponentInParent<WeltpokalStufeView>();
            if (weltpokalStufeView == null
                || schritt == null)
            {
                this.ResetComponent();
                return;
            }
            var pointsComponent = weltpokalStufeView.GetComponentInChildren<WeltpokalPunkteComponent>();
            var otherComponent = weltpokalStufeView.GetComponentInChildren<WeltpokalVerbleibendeSpieleComponent>();

            if (schritt == null || pointsComponent == null || otherComponent == null)
            {
                this.ResetComponent();
                return;
            }

            this.tooltip = schritt.ToolTip;
            this.BuildComponent(schritt);
        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            // The caller's callback runs first, and only then is the stored tooltip data applied
            // to the view.
            base.BuildComponentInternal(go => {
                callback(go);
                this.UpdateToolTipView(this.tooltip);
            });
        }
    }
}

/*
 * Arrow tutorial component on a button inside a WeltpokalView. During setup it adds a click
 * listener that notifies the FreezeAll client event. Evaluation builds the arrow when a step
 * focuses on its ButtonType and resets it otherwise.
 */
using System.Collections.Generic;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/WeltpokalCloseComponent")]
    public class WeltpokalCloseComponent : PfeilTutorialComponent
    {
        public override void SetupComponent()
        {
            base.SetupComponent();

            // Without a Button on this object or a WeltpokalView above it, no listener is added,
            // although the base setup has still run.
            var button = this.GetComponent<Button>();
            var weltpokalView = this.OwnTransform.GetComponentInParent<WeltpokalView>();
            if (button == null || weltpokalView == null)
            {
                return;
            }
            button.onClick.AddListener(() => {
                IoC.Get<IEventSystem>().Notify(Shared.Entities.ClientEvent.FreezeAll);
            });

        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            var schritt = schritte.Find(m => m.FocusOnUiElement == this.ButtonType);
            if (schritt == null)
            {
                this.ResetComponent();
                return;
            }
            this.BuildComponent(schritt);
        }

    }
}

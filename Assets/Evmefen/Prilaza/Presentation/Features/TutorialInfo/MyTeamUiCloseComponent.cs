/*
 * Points an arrow at the team screen's close button while the current step targets it, and reports
 * the tutorial step as finished when that button is clicked.
 */
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/MyTeamUiCloseComponent")]
    public class MyTeamUiCloseComponent : PfeilTutorialComponent
    {
        public override void SetupComponent()
        {
            base.SetupComponent();

            // The finish listener is only added when this object has a Button and sits under a
            // MyTeamUiView; otherwise setup ends after the base setup.
            Button button = GetComponent<Button>();
            var view = OwnTransform.GetComponentInParent<MyTeamUiView>();
            if (button == null || view == null) return;
            button.onClick.AddListener(
        

 () => { IoC.Get<IEventSystem>()
    .Notify(ClientEvent.TutorialStepFinish); 
    });
        }

        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            // There is no further condition: any step whose FocusOnUiElement equals ButtonType
            // builds the arrow.
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            if (step == null)
            {
                ResetComponent();
                return;
            }

            BuildComponent(step);
        }
    }
}

/*
 * Arrow for an info button. Evaluate builds it only while the button is interactable. Once the
 * arrow is delivered, a click handler is attached that reports the tutorial step as finished. The
 * last step list is kept so that OnEnable can repeat the check.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    [AddComponentMenu("Prilaza/Tutorial/SpielBerichtInfoButton")]
    public class SpielBerichtInfoButton : PfeilTutorialComponent
    {
        /// <summary>
        /// Last list given to Evaluate; while it is still null, OnEnable does nothing.
        /// </summary>
        List<TutorialSchritt> lastSchritte;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {
            lastSchritte = schritte;
            var step = schritte.Find(m => m.FocusOnUiElement == ButtonType);
            Button button = OwnTransform.GetComponent<Button>();
            if (step == null || button == null)
            {
                ResetComponent();
                return;
            }

            // A disabled button, or one under a non-interactable CanvasGroup, resets the arrow
            // instead.
            if (button.IsInteractable())
            {
                BuildComponent(step);
            }
            else
            {
                ResetComponent();
            }
        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            // The wrapper forwards the arrow first and only then wires the click, so the handler
            // exists only once an arrow has been delivered.
            base.BuildComponentInternal((go) =>
            {
                callback(go);
                Button button = GetComponent<Button>();
                // Removing before adding leaves exactly one registration of OnClickCallback even
                // when this runs more than once.
                button.onClick.RemoveListener(OnClickCallback);
                button.onClick.AddListener(OnClickCallback);
            });
        }

        void OnEnable()
        {
            if (lastSchritte == null) return;
            Evaluate(lastSchritte);
        }

        void OnClickCallback() => IoC.Get<IEventSystem>()
    .Notify(ClientEvent.TutorialStepFinish);
    }
}

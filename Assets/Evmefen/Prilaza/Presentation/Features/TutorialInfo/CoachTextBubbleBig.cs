/*
 * Extends the small coach bubble with a header and a continue label, which are filled only for
 * blocking coaches. The base first fills the content and picks a side. If the coach's header text
 * is null or empty, the header text object and its padding object are destroyed instead of being
 * filled.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class CoachTextBubbleBig : CoachTextBubbleSmall
    {
        public Text HeaderText;
        public GameObject PaddingObject;
        public Text ContinueTabLabel;

        public override void Init(TutorialCoach coach)
        {
            base.Init(coach);

            if (!coach.IsBlocking) { return; }

            this.ContinueTabLabel.text = IoC.Get<ILoca>().Get("_TUTORIAL_HILFE_FORTFAHREN_");
            // Sollte die Überschrift nil sein dann entferne diese Felder.
            if (!string.IsNullOrEmpty(coach.HeaderText))
            {
                this.HeaderText.text = IoC.Get<ILoca>().Get(coach.HeaderText);
                return;
            }
            Destroy(this.HeaderText.gameObject);
            Destroy(this.PaddingObject);
        }
    }
}

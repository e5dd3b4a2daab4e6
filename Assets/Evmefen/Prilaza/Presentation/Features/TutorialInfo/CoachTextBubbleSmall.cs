/*
 * Fills a coach speech bubble: the content text is looked up through the localisation service, and
 * exactly one of two clip objects is shown, depending on the coach's side.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class CoachTextBubbleSmall : MonoBehaviour, ICoachTextBubble
    {
        public Text ContentText;
        public GameObject LeftClip;
        public GameObject RightClip;

        public virtual void Init(TutorialCoach coach)
        {
            this.ContentText.text = IoC.Get<ILoca>().Get(coach.ContentText);
            // Any position other than Left, not only Right, falls through to showing the right
            // clip.
            if(coach.Position == TutorialCoachPosition.Left)
            {
                this.RightClip.gameObject.SetActive(false);
                this.LeftClip.gameObject.SetActive(true);
                return;
            }
            this.RightClip.gameObject.SetActive(true);
            this.LeftClip.gameObject.SetActive(false);
        }
    }
}

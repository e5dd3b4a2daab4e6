using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard;
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.FussballspielerPromotion
{
    public class FussballspielerPromotionView : BaseView
    {
        public FussballspielerPromotionCardView PromotionCardView;
        public GameObject ScreenBg;
        public Animator Animator;

        bool animationDone;

        public void Init(FussballspielerCandidate candidate)
        {
            PromotionCardView.Init(candidate);
        }

        public void AnimationDone()
        {
            animationDone = true;
        }

        /// <summary>
        /// Two-step skip. The first call fires the Skip trigger and marks the animation done. A
        /// call after that, or after AnimationDone, hides the background and closes.
        /// </summary>
        public void Skip()
        {
            if(!animationDone)
            {
                Animator.SetTrigger("Skip");
                AnimationDone();
            }
            else
            {
                ScreenBg.SetActive(false);
                Close();
            }
        }
    }
}

/*
 * Shows Frische by freezing an animator clip at a point derived from current versus maximum
 * Frische, and replays that point whenever the object is enabled.
 */
using Evmefen.Shared.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerFrischeSpriteSheetConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Animator FrischeBar;
        private float frischeNormalizedTime;

        public void Init(Fussballspieler fussballspieler)
        {
			frischeNormalizedTime = 1.0f;
            // Zero or negative Frische keeps time 1, the clip's end; otherwise 30 of 120 gives 1 -
            // 0.25 = 0.75.
            if (fussballspieler.AktuelleFrische > 0)
            {
                frischeNormalizedTime = 1f - ((float)fussballspieler.AktuelleFrische / (float)fussballspieler.MaximaleFrische);
            }		

			SetAnimation();
        }

        private void SetAnimation()
        {
            // An animator that is not active in the hierarchy is skipped, and OnEnable replays the
            // stored time later.
            if (!FrischeBar.gameObject.activeInHierarchy)
            {
                return;
            }

            FrischeBar.speed = 0;
            FrischeBar.Play("SpieleravatarFrischeBar", 0, frischeNormalizedTime);
        }

        void OnEnable()
        {
            SetAnimation();
        }
    }
}

/*
 * Shows experience and training points by freezing two animators at one minus the share of the
 * maximum; 20 of 80 XP gives 0.75. Init computes both times and starts a coroutine on the
 * Bootstrap singleton. The coroutine waits until this component has been enabled before playing.
 * OnEnable sets that flag and starts another run.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform;
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerXpTpSpriteSheetConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Animator XpBar;
        public Animator TpBar;
        private float xpNormalizedTime;
        private float tpNormalizedTime;
        private bool isEnabled;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            xpNormalizedTime = 1f - (float)fussballspieler.Entity.Erfahrungspunkte / (float)fussballspieler.MaxXp;
            tpNormalizedTime = 1f - (float)fussballspieler.Entity.Trainingspunkte / (float)fussballspieler.MaxTp;
            
            SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(InitAnimators());
        }

        private IEnumerator InitAnimators()
        {
            // An inactive object ends the coroutine at once, and OnEnable starts a new one later.
            if (!gameObject.activeInHierarchy)
            {
                yield break;
            }
            while (!isEnabled)
            {
                yield return null;
            }
            XpBar.speed = 0;

            XpBar.Play("SpieleravatarXpBar", 0, xpNormalizedTime);
            TpBar.speed = 0;
            TpBar.Play("SpieleravatarTpBar", 0, tpNormalizedTime);
        }

        void OnEnable()
        {
            isEnabled = true;
            SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(InitAnimators());
        }
    }
}

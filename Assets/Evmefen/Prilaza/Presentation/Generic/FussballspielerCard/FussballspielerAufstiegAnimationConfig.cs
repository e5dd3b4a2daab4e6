/*
 * Plays upgrade hints on a player card. A strength animation flag is set when the candidate can be
 * upgraded, and up to three ability animators hop, staggered in time, for each ability slot that
 * has enough points for its next level. Init and OnEnable both start InitAnimators on the
 * Bootstrap singleton, so the coroutine runs on that object rather than on this card. The
 * coroutine waits until OnEnable has run, resets every ability animator and then schedules
 * StartAnimations for slots 0, 1 and 2 via Invoke.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform;
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerAufstiegAnimationConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Animator[] FaehigkeitAnimators;
        public Animator StaerkeAnimator;

        public float FaehigkeitAnimationDelay = 0.64f;

        public FussballspielerCandidate Fussballspieler { get; private set; }

        /// <summary>
        /// Set to true only in OnEnable. InitAnimators waits on this flag.
        /// </summary>
        private bool isEnabled;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            Fussballspieler = fussballspieler;
            SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(InitAnimators());
        }

        public void OnEnable()
        {
            isEnabled = true;
            SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(InitAnimators());
        }

        private IEnumerator InitAnimators()
        {
            // A card that is inactive in the hierarchy skips the whole setup.
            if (!gameObject.activeInHierarchy)
            {
                yield break;
            }
            
            while (!isEnabled)
            {
                yield return null;
            }

            var canFussballspielerAufwerten = (Fussballspieler != null) && Fussballspieler.CanAufwerten;
              
            StaerkeAnimator.SetBool("playAnimation", canFussballspielerAufwerten);
            
            for (var i = 0; i < FaehigkeitAnimators.Length; i++)
            {
                FaehigkeitAnimators[i].SetTrigger("Idle");
                // Disabling right after the Idle trigger keeps each ability animator still until
                // StartAnimations re-enables the slots that qualify.
                FaehigkeitAnimators[i].enabled = false;
            }

            // With the default delay of 0.64 s, the slots start at 0, 0.64 and 1.28 seconds.
            Invoke(nameof(StartAnimations1), 0);
            Invoke(nameof(StartAnimations2), 1 * FaehigkeitAnimationDelay);
            Invoke(nameof(StartAnimations3), 2 * FaehigkeitAnimationDelay);
        }

        private void StartAnimations1()
        {
            StartAnimations(0);
        }
        
        private void StartAnimations2()
        {
            StartAnimations(1);
        }
        
        private void StartAnimations3()
        {
            StartAnimations(2);
        }

        private void StartAnimations(int i)
        {
            if (Fussballspieler == null) return;
            if (i >= Fussballspieler.FaehigkeitenSlots.Count) return;

            var fusballSpielerFaehigkeitenSlot = Fussballspieler.FaehigkeitenSlots[i];
            if (fusballSpielerFaehigkeitenSlot.Faehigkeit == null)
            {
                return;
            }

            var faehigkeitsLevel = fusballSpielerFaehigkeitenSlot.Entity.Faehigkeitslevel;

            // A level with no following entry in EffektstaerkeProFaehigkeitslevel counts as the
            // last level and gets no hop.
            if (!fusballSpielerFaehigkeitenSlot.Faehigkeit.EffektstaerkeProFaehigkeitslevel
                .ContainsKey(faehigkeitsLevel + 1))
            {
                return;
            }

            // The cost comes from the current level's entry. For example, at level 2 with
            // UpgradePunkte 50, an entity holding 60 points makes slot i hop.
            var neededFaehigkeitspunkte =
                fusballSpielerFaehigkeitenSlot.Faehigkeit.EffektstaerkeProFaehigkeitslevel[faehigkeitsLevel]
                    .UpgradePunkte;
            var currentPunkte = fusballSpielerFaehigkeitenSlot.Entity.Faehigkeitspunkte;

            if (currentPunkte >= neededFaehigkeitspunkte)
            {
                FaehigkeitAnimators[i].enabled = true;
                FaehigkeitAnimators[i].SetTrigger("SpieleravatarFaehigkeitHop");
            }
        }
    }
}

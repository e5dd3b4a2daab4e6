/*
 * Starts the birthday popup's animation and calls back when the base layer's state has played
 * through; two public methods raise the player's current and maximum freshness by the bonus, and
 * Init must supply the player before they run.
 */
using System;
using System.Collections;
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende.ExecutiveInfoBox
{
    /// <summary>
    /// The birthday popup's animation: the player's fitness bar grows by the birthday's bonus, then the popup goes on.
    /// </summary>
    public class GeburtstagPopupViewAnimation : MonoBehaviour
    {
        public Animator Animator;

        private FussballspielerCandidate fussballspieler;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            this.fussballspieler = fussballspieler;
        }

        public void Play(Action onAnimationEnded)
        {
            this.Animator.SetTrigger("Play");
            this.StartCoroutine(this.WaitForAnimationEnd(onAnimationEnded));
        }

        private IEnumerator WaitForAnimationEnd(Action onAnimationEnded)
        {
            // Skips one frame so the Play trigger has taken effect before the state is checked.
            yield return null;
            // Waits while layer 0 is in a transition or its state has not reached normalized time
            // 1, which is one full play of that state.
            while (this.Animator.IsInTransition(0) || this.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }
            onAnimationEnded();
        }

        public void GeburtstagIncrementFrische()
        {
            // Adds the bonus each time it is called, so two calls add it twice.
            this.fussballspieler.Entity.AktuelleFrische += this.fussballspieler.CurrentBonusFrische;
        }

        public void GeburtstagSetNewMaxFrische()
        {
            this.fussballspieler.Entity.MaximaleFrische += this.fussballspieler.CurrentBonusFrische;
        }

        public void Exit()
        {
            // Only sets the trigger; no callback waits for this animation.
            this.Animator.SetTrigger("Exit");
        }
    }
}

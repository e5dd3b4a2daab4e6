/*
 * Flips a card around its Y axis in two halves, swapping the Front and Back objects at the
 * midpoint when the card stands edge-on.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using System.Collections;
    using UnityEngine;

    public class FlipAnimation : MonoBehaviour
    {
        public GameObject Front;
        public GameObject Back;
        public float Duration = 0.3f;

        private bool isFrontVisible = true;

        public void FlipCards()
        {
            // Stopping any running flip first means a click during a flip restarts from the
            // current face instead of running two coroutines.
            this.StopAllCoroutines();
            this.StartCoroutine(this.Flip(!this.isFrontVisible));
        }

        public void FlipInstant(bool showFront)
        {
            this.StopAllCoroutines();
            this.transform.localRotation = Quaternion.identity;
            this.Show(showFront);
        }

        private IEnumerator Flip(bool showFront)
        {
            // With the default Duration of 0.3, each half takes 0.15 seconds.
            float halfDuration = this.Duration / 2f;

            // The first half turns from 0 to 90 degrees, so the face swap below happens while the
            // card shows only its edge.
            for (float time = 0f; time < halfDuration; time += Time.deltaTime)
            {
                this.transform.localRotation = Quaternion.Euler(0f, 90f * time / halfDuration, 0f);
                yield return null;
            }

            this.Show(showFront);

            // The second half turns from 90 back toward 0 with the new face active.
            for (float time = halfDuration; time > 0f; time -= Time.deltaTime)
            {
                this.transform.localRotation = Quaternion.Euler(0f, 90f * time / halfDuration, 0f);
                yield return null;
            }

            // The last frame can stop short of 0 degrees, so the rotation is snapped back to
            // identity.
            this.transform.localRotation = Quaternion.identity;
        }

        private void Show(bool showFront)
        {
            this.isFrontVisible = showFront;
            this.Front.SetActive(showFront);
            this.Back.SetActive(!showFront);
        }
    }
}

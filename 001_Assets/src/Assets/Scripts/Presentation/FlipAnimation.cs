using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation
{
    /// <summary>
    /// Turns a card over between its front and its back side.
    /// </summary>
    public class FlipAnimation : MonoBehaviour
    {
        public GameObject FrontSide;
        public GameObject BackSide;
        public float FlipTime = 0.3f;

        private bool isFrontShown = true;

        public void FlipCards()
        {
            StopAllCoroutines();
            StartCoroutine(Flip(!isFrontShown));
        }

        public void FlipInstant(bool showFront)
        {
            StopAllCoroutines();
            transform.localScale = Vector3.one;
            ShowSide(showFront);
        }

        private IEnumerator Flip(bool showFront)
        {
            var halfTime = FlipTime / 2f;
            for (var time = 0f; time < halfTime; time += Time.deltaTime)
            {
                transform.localScale = new Vector3(1f - time / halfTime, 1f, 1f);
                yield return null;
            }

            ShowSide(showFront);

            for (var time = 0f; time < halfTime; time += Time.deltaTime)
            {
                transform.localScale = new Vector3(time / halfTime, 1f, 1f);
                yield return null;
            }

            transform.localScale = Vector3.one;
        }

        private void ShowSide(bool showFront)
        {
            isFrontShown = showFront;
            FrontSide.SetActive(showFront);
            BackSide.SetActive(!showFront);
        }
    }
}

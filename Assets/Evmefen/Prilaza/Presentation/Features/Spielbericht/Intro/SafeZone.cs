/*
 * Compares the screen's height-to-width ratio with ReferenceAspect, e.g. 1080 wide by 2400 tall
 * gives 2.22 > 1.78, so IsApplied is true and GetDiffRatio is 0.8.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
    public class SafeZone : MonoBehaviour
    {
        public float ReferenceAspect = 16f / 9f;

        public bool IsApplied()
        {
            return this.GetAspect() > this.ReferenceAspect;
        }

        public float GetDiffRatio()
        {
            return this.ReferenceAspect / this.GetAspect();
        }

        private float GetAspect()
        {
            return (float)Screen.height / Screen.width;
        }
    }
}

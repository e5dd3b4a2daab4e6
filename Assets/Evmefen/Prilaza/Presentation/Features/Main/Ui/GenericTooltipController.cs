/*
 * Shows a tooltip and closes it when a touch ends anywhere in the recognizer's area. A TouchKit
 * any-touch recognizer is registered once, on the first Init or EnableTooltip, and removed in
 * OnDestroy. canTouch gates closing, so closing is only possible once the tooltip has been open
 * past the end of a frame.
 */
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class GenericTooltipController : MonoBehaviour
    {
        public Transform TooltipRoot;
        private TKAnyTouchRecognizer anyTouchRecognizer;
        private bool canTouch;
        private bool isInitialized;

        public void Start()
        {
            TooltipRoot.gameObject.SetActive(false);
        }

        public void Init()
        {
            if (anyTouchRecognizer == null)
            {
                RegisterAnyTouch();
            }
        }

        public void EnableTooltip()
        {
            // Registers the recognizer lazily, so callers may skip Init.
            if (!isInitialized)
            {
                Init();
            }
            
            // Opening an already visible tooltip does nothing and does not restart the touch
            // delay.
            if (TooltipRoot.gameObject.activeSelf)
            {
                return;
            }
            
            TooltipRoot.gameObject.SetActive(true);
            StartCoroutine(AllowTouch());
        }

        private void RegisterAnyTouch()
        {
            anyTouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, 1920, 1080));
            anyTouchRecognizer.onExitedEvent += recognizer =>
            {
                // Touches are also ignored while this object is inactive in the hierarchy.
                if (canTouch && gameObject.activeInHierarchy)
                {
                    DisableTooltip();
                }
            };

            TouchKit.addGestureRecognizer(anyTouchRecognizer);
            isInitialized = true;
        }

        IEnumerator AllowTouch()
        {
            // Waiting until the end of the frame stops a touch that ends in the same frame the
            // tooltip opened from closing it straight away.
            yield return new WaitForEndOfFrame();
            canTouch = true;
        }

        private void DisableTooltip()
        {
            canTouch = false;
            TooltipRoot.gameObject.SetActive(false);
        }

        private void UnregisterAnyTouch()
        {
            if (isInitialized)
            {
                if (anyTouchRecognizer != null)
                {
                    TouchKit.removeGestureRecognizer(anyTouchRecognizer);
                }

                isInitialized = false;
            }
        }

        void OnDestroy()
        {
            UnregisterAnyTouch();
        }
    }
}

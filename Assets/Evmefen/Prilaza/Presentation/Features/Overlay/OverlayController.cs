/*
 * Controls a full-screen overlay whose background can be hidden by setting its canvas group alpha
 * to zero. With the background visible, it registers a TouchKit tap recognizer, and each tap
 * raises OverlayEvents.Interacted. Exit removes that recognizer before the base exit runs.
 */
using System;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.Overlay
{
    [Serializable]
	public class OverlayController : BaseController<OverlayView>
	{
        private TKTapRecognizer tapRecognizer;

        /// <summary>
        /// With a hidden background no recognizer is registered, so taps raise no event.
        /// </summary>
        public void Init(bool hideBackgroundLayer)
        {
            base.Init();
            if (hideBackgroundLayer)
            {
                canvasGroup.alpha = 0;
            }
            else
            {
                canvasGroup.alpha = 1;
                RegisterTap();
            }
        }

        public override void Exit(Action onExitEnded)
        {
            if (tapRecognizer != null)
            {
                // The field keeps the recognizer after removal, so a later Init reuses the same
                // object.
                TouchKit.removeGestureRecognizer(tapRecognizer);
            }

            base.Exit(onExitEnded);
        }

        private void RegisterTap()
        {
            // A recognizer is created on first use, then reused; reset clears its gesture state
            // before it is added again.
            tapRecognizer = tapRecognizer ?? new TKTapRecognizer();
            tapRecognizer.reset();
            // Removing before adding leaves this handler subscribed once, even after several Init
            // calls.
            tapRecognizer.gestureRecognizedEvent -= OnTapRecognized;
            tapRecognizer.gestureRecognizedEvent += OnTapRecognized;

            TouchKit.addGestureRecognizer(tapRecognizer);
        }

        private void OnTapRecognized(TKTapRecognizer r)
        {
            EventSystem.Notify(OverlayEvents.Interacted);
        }
    }
}

/*
 * Copies the initial-notifications-confirmed flag onto its view before initialising it, and
 * forwards UpdateView so the view can finish a pending permission request.
 */
using System;
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup
{
	[Serializable]
	public class NotificationRequestPopupController : BaseController<NotificationRequestPopupView>
	{
		public override void Init ()
		{
            base.Init();
			
			// Copied only here, so later changes to the controller's property do not reach the
			// view.
			view.HasComfiredInitialNotifications = HasComfiredInitialNotifications;
            view.Init();
		}

        public bool HasComfiredInitialNotifications { get; set; }

        public void UpdateView()
        {
            view.UpdateView();
        }
    }
}

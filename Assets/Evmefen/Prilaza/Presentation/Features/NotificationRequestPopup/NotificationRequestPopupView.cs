/*
 * Shows the notification-request popup's localised texts and turns button presses into
 * notification events. The first OK press while initial notifications are unconfirmed requests the
 * system push popup and records that. The next UpdateView then raises Erlauben and clears the
 * record. Any other OK press raises Erlauben at once, and Cancel always raises Verbieten.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Presentation;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup
{
	public class NotificationRequestPopupView : BaseView
	{
		public Text ButtonOkText;
		public Text ButtonCancelText;
        public Text HeaderText;
        public Text ContentText;

        /// <summary>
        /// True from the push-popup request until the next UpdateView; while it is set, OK does not
        /// request the push popup again.
        /// </summary>
        private bool hasRequestedNotificationPopUp;

        public bool HasComfiredInitialNotifications { get; set; }

        public void Init()
		{
            ButtonOkText.text = Loca.Get("_INTERFACE_BUTTON_NOTIFICATIONS_OK_");
            ButtonCancelText.text = Loca.Get("_INTERFACE_BUTTON_NOTIFICATIONS_CANCEL_");
            HeaderText.text = Loca.Get("_INTERFACE_CONTENT_NOTIFICATIONS_TITLE_");
            ContentText.text = Loca.Get("_INTERFACE_CONTENT_NOTIFICATIONS_MESSAGE_");
		}

        public void ButtonOkPressed()
        {
            // Example: unconfirmed and not yet requested gives ShowInitialPushPopUp; a second OK
            // press before UpdateView then raises Erlauben directly.
            bool shouldAskForConfirmation = !HasComfiredInitialNotifications && !hasRequestedNotificationPopUp;

            if (shouldAskForConfirmation)
            {
                EventSystem.Notify(NotificationRequestEvents.ShowInitialPushPopUp);
                hasRequestedNotificationPopUp = true;
            }
            else
            {
                EventSystem.Notify(NotificationRequestEvents.Erlauben);
            }
        }

        public void ButtonCancelPressed()
        {
            EventSystem.Notify(NotificationRequestEvents.Verbieten);
        }

        public void UpdateView()
        {
            // Acts only after a push-popup request, so repeated UpdateView calls raise Erlauben
            // once.
            if (hasRequestedNotificationPopUp)
            {
                EventSystem.Notify(NotificationRequestEvents.Erlauben);
                hasRequestedNotificationPopUp = false;
            }
        }
    }
}

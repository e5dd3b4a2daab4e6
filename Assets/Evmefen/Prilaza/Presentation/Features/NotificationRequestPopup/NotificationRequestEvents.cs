/*
 * Notification popup events: Erlauben, Verbieten, open, and the initial push popup.
 */
namespace Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup
{
	public enum NotificationRequestEvents
	{
		Erlauben,
		Verbieten,
		OpenPopUp,
		ShowInitialPushPopUp
	}
}

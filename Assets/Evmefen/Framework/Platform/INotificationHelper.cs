/*
 * Local notification contract: schedule a notification a number of seconds ahead under an int id,
 * remove it by id or remove all, and query whether local push is enabled.
 */
namespace Evmefen.Framework.Platform
{
	public interface INotificationHelper
	{
		void Init();
		bool SendLocalNotification(string title, string text, int inSeconds, string action, int id);
		void RemoveNotification(int id);
		void RemoveAllScheduledNotifications();
	    bool IsLocalPushEnabled();
	}
}

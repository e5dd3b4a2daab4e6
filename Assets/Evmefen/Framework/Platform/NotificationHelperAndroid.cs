/*
 * Schedules and removes local notifications through static calls on an Android Java class. Init
 * must run first to create the class handle; until it does, every method does nothing or returns
 * false.
 */
namespace Evmefen.Framework.Platform
{
	using Prilaza.Platform;
	using Shared.InversionOfControl;
	using UnityEngine;

	public class NotificationHelperAndroid : INotificationHelper
	{
		private AndroidJavaClass mainActivity;

		public void Init()
		{
			this.mainActivity = new AndroidJavaClass("com.digamore.notifications.NotificationMainActivity");
		}

		public void TestJavaCommunication()
		{
			if (this.mainActivity == null) return;
			this.mainActivity.CallStatic("TestUnityCommunication", 7);
		}
		public bool SendLocalNotification(string title, string text, int inSeconds, string action, int id)
		{
            // Returns true only when the player prefs allow notifications and Init has run. The
            // SendNotification arguments after title and text are passed as fixed values.
            if (IoC.Get<IPritatorPlayerPrefs>().IsNotificationSendingEnabled())
            {
                if (this.mainActivity != null)
                {
                    this.mainActivity.CallStatic("SendNotification", id, inSeconds, title, text, null, 1, "iphone_sms_original", 1, 1, "ic_klopp", null, 0, "default", action);
                    return true;
                }
            }
            return false;   
		}

		public void RemoveNotification(int id)
		{
			if (this.mainActivity == null) return;
			this.mainActivity.CallStatic("RemoveNotification", id);
		}

		public void RemoveAllScheduledNotifications()
		{
			if (this.mainActivity == null) return;
			this.mainActivity.CallStatic("RemoveScheduledNotification", 1);
		}

		public bool IsLocalPushEnabled()
		{
			if (this.mainActivity == null) return false;
			// Returns false if Init has not run.
			return (bool)this.mainActivity.CallStatic<bool>("IsLocalPushNotificationEnabled");
		}
	}
}

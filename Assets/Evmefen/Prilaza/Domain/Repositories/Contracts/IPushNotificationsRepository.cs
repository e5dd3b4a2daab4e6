/*
 * Contract seeded from LootboxStates that checks for and removes notifications by
 * NotificationType, gebaeude instance id or int id. It keeps an enabled setting apart from an
 * OS-level disabled query, a resume hook and a popup trigger.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IPushNotificationsRepository
    {
        void SetCache(LootboxStates states);

        void CheckConditionsForNotificationRequestPopup(long gebaeudeInstanceId);

        void RemoveNotification(int id);

        /// <summary>
        /// These overloads check either a whole NotificationType or a single gebaeude instance.
        /// </summary>
        void CheckForNotifications(NotificationType notificationType);

        void CheckForNotifications(long gebaeudeInstanceId);
        void RemoveAllNotifications();

        void SetNotificationEnabledSetting(bool onOff);
        void TrackNotificationEnabled(bool byDevice);

        bool IsNotificationsEnabled();
        void OnResume();

        bool IsOSNotificationsDisabled();

        bool HasComfiredInitialNotifications();

        void ShowOSNotificationPopup();
    }
}

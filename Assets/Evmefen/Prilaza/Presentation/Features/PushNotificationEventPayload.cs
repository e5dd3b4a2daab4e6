/*
 * Message published through IPublishSubscribe by PushNotificationsRepository, carrying a
 * request-popup event and the notification type it concerns, for example OpenPopUp with
 * GratisLootbox.
 */
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup;

namespace Evmefen.Prilaza.Presentation.Features {
    public class PushNotificationEventPayload {
        public NotificationRequestEvents EventType;
        public NotificationType NotificationType;

        public PushNotificationEventPayload(NotificationRequestEvents eventType, NotificationType notificationType) {
            EventType = eventType;
            NotificationType = notificationType;
        }
    }
}

/*
 * Schedules local push notifications for free lootboxes and keeps the in-app notification setting
 * in step with the device setting. SetCache runs at startup: it initialises the notification
 * helper, then clears everything if the device has turned pushes off. Otherwise it walks every
 * lootbox building and schedules a notification for each free box still counting down. OnResume
 * repeats the device check when the app returns. A separate request popup asking the player to
 * enable notifications is shown for free lootboxes, with growing gaps kept in player prefs. Each
 * setting change is tracked as an analytics event published through IPublishSubscribe.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features {
    public class PushNotificationsRepository : IPushNotificationsRepository {
        /// <summary>
        /// Action string attached to the scheduled free-lootbox notification.
        /// </summary>
        public static readonly string NotificationActionFreeLootboxReady = "FreeLootboxReady";
        /// <summary>
        /// Days to wait between request popups, indexed by the stored popup count; indexes past the
        /// end reuse the last value.
        /// </summary>
        private static readonly int[] NotificationRequestPopupIntervals = {1, 3, 7};

        protected static readonly Cache<SpecialOffersState> Cache = new Cache<SpecialOffersState>();
        
        public ILootboxRepository LootboxRepository { get { return IoC.Get<ILootboxRepository>(); } }
        public IPritatorPlayerPrefs PlayerPrefs { get { return IoC.Get<IPritatorPlayerPrefs>(); } }

        public void SetCache(LootboxStates states) {
            // Returns true unconditionally, so this guard and the ones below always let the call
            // through.
            if (!HasComfiredInitialNotifications()) {
                Debug.Log("PushNotificationsRepository -> this.HasComfiredInitialNotifications false");
                return;
            }

            IoC.Get<INotificationHelper>().Init();

            // A true result means notifications were just cleared because the device disabled
            // them, so nothing is scheduled.
            if (HandleOSNotificationStateChange()) {
                Debug.Log("PushNotificationsRepository -> this.HandleOSNotificationStateChange false");
                return;
            }

            // Scheduling happens only after the helper is initialised and the device still allows
            // pushes.
            InitByLootboxGebaeude(states);
        }

        public void CheckForNotifications(NotificationType notificationType) {
            if (!HasComfiredInitialNotifications()) {
                return;
            }

            switch (notificationType) {
                case NotificationType.GratisLootbox:
                    // The lootbox with opening condition Keine is the free one; no such box means
                    // nothing to schedule.
                    LootboxStateWrapper lootboxStateWrapper = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(Shared.Enums.LootboxBedingung.Keine);
                    if (lootboxStateWrapper != null) {
                        ExecuteGratisLootboxNotification(lootboxStateWrapper);
                    }
                    break;
            }
        }

        public void CheckForNotifications(long gebaeudeInstanceId) {
            if (!HasComfiredInitialNotifications()) {
                return;
            }

            var wrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
            // Only lootbox buildings matter; other building types are ignored.
            if (wrapper.Entity.GebaeudeTyp == Shared.Enums.GebaeudeTyp.Lootbox) {
                LootboxStateWrapper lootboxStateWrapper = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(gebaeudeInstanceId, false);
                ExecuteLootboxNotification(lootboxStateWrapper);
            }
        }

        public void CheckConditionsForNotificationRequestPopup(long gebaeudeInstanceId) {
            // No popup is needed once the player has already enabled notifications in the app.
            if (PlayerPrefs.IsNotificationSendingEnabled()) return;

            var lootbox = IoC.Get<ILootboxRepository>().GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            if (!IsGratisLootbox(lootbox)) return;
            
            // With no previous popup date, index 0 and a postpone date of today let the first
            // popup show at once.
            int intervalIndex = 0;
            DateTime postponeDate = DateTime.Today;
            DateTime? lastRequestPopupDate = PlayerPrefs.GetLastNotificationRequestDate();
            
            if (lastRequestPopupDate != null) {
                intervalIndex = PlayerPrefs.GetNotificationRequestIntervalIndex();
                // Clamp so that after the third popup the 7-day gap repeats indefinitely.
                if (intervalIndex >= NotificationRequestPopupIntervals.Length) {
                    intervalIndex = NotificationRequestPopupIntervals.Length - 1;
                }

                int intervalInDays = NotificationRequestPopupIntervals[intervalIndex];
                if (intervalInDays >= 0) {
                    postponeDate = ((DateTime)lastRequestPopupDate).AddDays(intervalInDays);
                } else {
                    postponeDate = DateTime.Today.AddDays(1);
                }
            }

            // Trace: first popup stores index 1; the next waits 3 days after it and stores 2; the
            // next waits 7 days and stores 3, which is clamped to 2 from then on.
            if (DateTime.Today >= postponeDate) {
                PlayerPrefs.UpdateLastNotificationRequestDate();
                // Store the date and advance the index before publishing, so a repeat call on the
                // same day finds the date not yet reached.
                PlayerPrefs.SetNotificationRequestIntervalIndex(intervalIndex + 1);
                PublishNotificationEvent(NotificationRequestEvents.OpenPopUp, NotificationType.GratisLootbox);
            }
        }

        public void RemoveNotification(int id) {
            IoC.Get<INotificationHelper>().RemoveNotification(id);
        }

        public void RemoveAllNotifications() {
            IoC.Get<INotificationHelper>().RemoveAllScheduledNotifications();
        }

        public void SetNotificationEnabledSetting(bool onOff) {
            PlayerPrefs.EnableNotifications(onOff);
        }

        public void TrackNotificationEnabled(bool byDevice) {
            bool pushOnOffInApp = PlayerPrefs.IsNotificationSendingEnabled();
            // The analytics event carries both flags: the in-app preference and whether the device
            // itself allows local pushes.
            bool pushOnOff = !IsOSNotificationsDisabled();
            NotificationSettingsTrackingProperties properties = new NotificationSettingsTrackingProperties(pushOnOffInApp, byDevice, pushOnOff);

            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PushSettingsChanged, properties.Init()));
        }

        public bool IsNotificationsEnabled() {
            // The device setting overrides the in-app preference: if the OS blocks pushes, this
            // reports false even when the preference is on.
            if (IsLocalPushSettingsDisabledByOS()) return false;

            return PlayerPrefs.IsNotificationSendingEnabled();
        }

        public bool IsOSNotificationsDisabled() {
            return IsLocalPushSettingsDisabledByOS();
        }

        public void OnResume() {
            // Picks up a device-level change made while the app was in the background.
            HandleOSNotificationStateChange();
        }

        public bool HasComfiredInitialNotifications() {
            return true;
        }

        public void ShowOSNotificationPopup() {
            if (!HasComfiredInitialNotifications()) {
                IoC.Get<INotificationHelper>().Init();
            }

            var pushOnOff = !IsOSNotificationsDisabled();

            // The in-app preference is set to match the device's answer, then recorded as
            // confirmed and tracked as a device-driven change.
            SetNotificationEnabledSetting(pushOnOff);

            PlayerPrefs.HasComfiredInitialNotifications = true;

            TrackNotificationEnabled(true);
        }

        private bool IsGratisLootbox(Shared.Entities.Lootbox lootbox) {
            return lootbox.OeffnungsBedingung == Shared.Enums.LootboxBedingung.Keine;
        }

        private void PublishNotificationEvent(NotificationRequestEvents eventType, NotificationType notificationType) {
            PushNotificationEventPayload payload = new PushNotificationEventPayload(eventType, notificationType);
            IoC.Get<IPublishSubscribe>().Publish(payload);
        }

        private void ExecuteLootboxNotification(LootboxStateWrapper lootboxStateWrapper) {
            if (lootboxStateWrapper != null && IsGratisLootbox(lootboxStateWrapper.Lootbox)) {
                ExecuteGratisLootboxNotification(lootboxStateWrapper);
            }
        }

        private void ExecuteGratisLootboxNotification(LootboxStateWrapper lootboxStateWrapper) {
            TimeSpan timeSpan = lootboxStateWrapper.GetTimeUntilLootboxIsAvailable();
            // A zero wait means the box is already available, so no notification is scheduled.
            if (timeSpan == TimeSpan.Zero) {
                return;
            }

            int[] ids = { 1, 3 };
            int randomNumber = UnityEngine.Random.Range(0, ids.Length);
            // Random.Range with ints excludes the upper bound, so index 0 or 1 picks 1 or 3;
            // format D02 pads these to two digits.
            string textId = string.Format("_PUSH_01_FREEBOX_{0:D02}", ids[randomNumber]);

            string messageCallout = IoC.Get<ILoca>().Get(textId + "_HEADLINE_");
            string message = IoC.Get<ILoca>().Get(textId + "_BODY_");

            int notificationId = 1;

            // Every free-lootbox notification uses id 1, so removing it first leaves at most one
            // such notification pending.
            RemoveNotification(notificationId);

            // The delay is the remaining time truncated to whole seconds.
            IoC.Get<INotificationHelper>().SendLocalNotification(messageCallout, message, (int)timeSpan.TotalSeconds, NotificationActionFreeLootboxReady, notificationId);
        }

        private bool IsLocalPushSettingsDisabledByOS() {
            return !IoC.Get<INotificationHelper>().IsLocalPushEnabled();
        }

        private void InitByLootboxGebaeude(LootboxStates states) {
            foreach (var state in states.States) {
                var instanceId = state.Key;
                var gebaeudeInstance = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstance(instanceId);
                // Instances marked IsBaustelle are skipped.
                if (gebaeudeInstance.IsBaustelle) {
                    continue;
                }
                var lootboxState = states.GetState(instanceId);

                if (lootboxState != null) {
                    CheckForNotifications(instanceId);
                }
            }
        }

        private bool HandleOSNotificationStateChange() {
            // Acts only when the app preference is on but the device blocks pushes: it clears
            // pending notifications, turns the preference off and tracks the change as
            // device-driven.
            if (PlayerPrefs.IsNotificationSendingEnabled() && IsLocalPushSettingsDisabledByOS()) {
                RemoveAllNotifications();
                SetNotificationEnabledSetting(false);
                TrackNotificationEnabled(true);

                return true;
            }

            return false;
        }
    }
}

/*
 * Coordinates local push notifications for the app's lifetime. Init subscribes four handlers under
 * the class name, and Exit removes them with the same key. Lootbox events ask the repository to
 * check notifications or to check whether the permission popup should appear for a building
 * instance. A tutorial scene and the OpenPopUp event create a NotificationRequestPopupWorkflow,
 * and resume is forwarded to the repository. The listener reacts to the popup's allow or deny
 * payload.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup;
using Evmefen.Prilaza.Presentation.Features.TutorialInfo;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using Evmefen.Prilaza.Platform;




namespace Evmefen.Prilaza.Application
{
    public class PushNotificationsWorkflow : BaseWorkflow,
    IListenerEventPayload<PushNotificationEventPayload>
    {

        public PushNotificationsWorkflow()
        {
        }

        /// <summary>
        /// Always returns false, so the payload stays unhandled and other listeners still receive
        /// it.
        /// </summary>
        public bool IsHandled(PushNotificationEventPayload eventPayload)
        {
            switch (eventPayload.EventType)
            {
                case NotificationRequestEvents.Erlauben:
                    // This overload takes the notification type from the popup, while the lootbox
                    // path passes a building instance id.
                    IoC.Get<IPushNotificationsRepository>().CheckForNotifications(eventPayload.NotificationType);
                    break;
                case NotificationRequestEvents.Verbieten:
                    IoC.Get<IPushNotificationsRepository>().RemoveAllNotifications();
                    break;
            }
            return false;
        }

        public override void Init()
        {
            base.Init();
            // Every subscription uses the type name as its key, which is what Exit passes to each
            // Unsubscribe.
            IoC.Get<IPublishSubscribe>().Subscribe<LootboxRepositoryEventPayload>(GetType().Name, LootboxRepositoryEvent);
            IoC.Get<IPublishSubscribe>().Subscribe<TutorialAlternativeScenePayload>(GetType().Name, TutorialEvent);
            IoC.Get<IPublishSubscribe>().Subscribe<PushNotificationEventPayload>(GetType().Name, OnPushNotificationEvents);
            IoC.Get<IPublishSubscribe>().Subscribe<IOnResume>(GetType().Name, OnResume);
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<LootboxRepositoryEventPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<TutorialAlternativeScenePayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<PushNotificationEventPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<IOnResume>(GetType().Name);

            base.Exit();
        }

        private void LootboxRepositoryEvent(LootboxRepositoryEventPayload lootboxRepositoryEvent)
        {
            switch (lootboxRepositoryEvent.Event)
            {
                // A claimed lootbox or a finished recharge both rerun the notification check for
                // that building instance.
                case LootboxRepositoryEvents.LootboxClaimed:
                case LootboxRepositoryEvents.LootboxAufladungFinished:
                    IoC.Get<IPushNotificationsRepository>().CheckForNotifications(lootboxRepositoryEvent.GebaeudeInstanceId);
                    break;
                
                // Collecting all lootboxes in one go is the trigger for the repository to consider
                // the permission popup.
                case LootboxRepositoryEvents.AllLootboxesCollectedInOneGo:
                    IoC.Get<IPushNotificationsRepository>().CheckConditionsForNotificationRequestPopup(lootboxRepositoryEvent.GebaeudeInstanceId);
                    break;
            }
        }

        private void TutorialEvent(TutorialAlternativeScenePayload tutorialEvent)
        {
            switch (tutorialEvent.AlternativeScene)
            {
                case TutorialAlternativeScenes.LocalPushNotificationSettingsGratisLootbox:
                    // The permission counts as already requested if OS notifications are disabled
                    // or the in-app setting is enabled. For example, if OS notifications are
                    // disabled and the initial notifications are confirmed, the popup is skipped
                    // and the interaction system restarts right away.
                    var isOsNotificationAlreadyRequested = IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled() || IoC.Get<IPushNotificationsRepository>().IsNotificationsEnabled();
                    if(isOsNotificationAlreadyRequested && IoC.Get<IPushNotificationsRepository>().HasComfiredInitialNotifications())
                    {
                        EventSystem.Notify(ClientEvent.StartInteractionSystem);
                        break;
                    }

                    // If the popup is shown instead, it restarts the interaction system itself
                    // when it exits.
                    new NotificationRequestPopupWorkflow(NotificationType.GratisLootbox).Init();
                    break;
            }
        }

        private void OnPushNotificationEvents(PushNotificationEventPayload eventPayload)
        {
            switch (eventPayload.EventType)
            {
                // Only OpenPopUp is handled here; allow and deny payloads go through IsHandled.
                case NotificationRequestEvents.OpenPopUp:
                    new NotificationRequestPopupWorkflow(eventPayload.NotificationType).Init();
                    break;
            }
        }

        private void OnResume(IOnResume resumeData)
        {
            IoC.Get<IPushNotificationsRepository>().OnResume();
        }
    }
}

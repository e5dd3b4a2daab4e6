/*
 * Drives the notification permission popup and records the player's answer. Allow and deny events
 * store the choice in the push notifications repository, then publish it as a
 * PushNotificationEventPayload carrying the notification type given at construction, and close the
 * popup. ControllerLoaded gives the controller the repository's initial-confirmation flag,
 * subscribes to resume events so the view refreshes, and registers an exit action that restarts
 * the interaction system. Exit removes that resume subscription by the class-name key.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.NotificationRequestPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class NotificationRequestPopupWorkflow : ControllerWorkflow<NotificationRequestPopupController>,
        IListenerEventPayload<NotificationRequestEvents>
    {
        /// <summary>
        /// Set once in the constructor and attached to every payload this popup publishes, so
        /// PushNotificationsWorkflow can check notifications for the same type.
        /// </summary>
        private NotificationType notificationType;
        
        public NotificationRequestPopupWorkflow(NotificationType notificationType)
        {
            this.notificationType = notificationType;
        }

        public IPritatorPlayerPrefs PlayerPrefs
        {
            get { return IoC.Get<IPritatorPlayerPrefs>(); }
        }

        public bool IsHandled(NotificationRequestEvents eventPayload)
        {
            switch (eventPayload)
            {
                // The setting is written before the event is published, and
                // PushNotificationsWorkflow reacts to this payload by checking for notifications.
                // Tracking runs only while OS notifications are not disabled.
                case NotificationRequestEvents.Erlauben:
                    IoC.Get<IPushNotificationsRepository>().SetNotificationEnabledSetting(true);
                    
                    IoC.Get<IEventSystem>().Notify(new PushNotificationEventPayload(eventPayload, notificationType));
                        if (!IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled())
                        {
                            IoC.Get<IPushNotificationsRepository>().TrackNotificationEnabled(false);
                        }
                            Exit();
                    
                    return true;

                // This follows the same order as the allow case; PushNotificationsWorkflow answers
                // this payload by removing all notifications.
                case NotificationRequestEvents.Verbieten:
                    IoC.Get<IPushNotificationsRepository>().SetNotificationEnabledSetting(false);
                    
                    IoC.Get<IEventSystem>().Notify(new PushNotificationEventPayload(eventPayload, notificationType));
                        if (!IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled())
                        {
                            IoC.Get<IPushNotificationsRepository>().TrackNotificationEnabled(false);
                        }
                            Exit();
                    
                    return true;

                // Only the OS permission prompt is shown here. The popup stays open because Exit
                // is not called.
                case NotificationRequestEvents.ShowInitialPushPopUp:
                    IoC.Get<IPushNotificationsRepository>().ShowOSNotificationPopup();
                    
                    return true;
            }
            
            // Any other event is left unhandled for other listeners.
            return false;
        }
        public override void Exit()
        {
            base.Exit();
            // The key matches the one used in ControllerLoaded, so only this workflow's resume
            // handler is removed.
            IoC.Get<IPublishSubscribe>().Unsubscribe<IOnResume>(GetType().Name);
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            // The flag is set before Init so the controller has it when it sets up.
            Controller.HasComfiredInitialNotifications = IoC.Get<IPushNotificationsRepository>().HasComfiredInitialNotifications();
            Controller.Init();
            
            IoC.Get<IPublishSubscribe>().Subscribe<IOnResume>(GetType().Name, OnResume);

            base.ControllerLoaded(isFinishedCallback);
                
            // Registered after the base load, so closing the popup by any path that runs the exit
            // actions restarts the interaction system.
            RegisterOnExit(OnNotificationRequestPopupExit);
        }
        
        private void OnNotificationRequestPopupExit()
        {
            EventSystem.Notify(ClientEvent.StartInteractionSystem);
        }

        /// <summary>
        /// This is called on each resume while subscribed and redraws the view from current state.
        /// </summary>
        private void OnResume(IOnResume resumeData)
        {
            Controller.UpdateView();
        }
    }
}

/*
 * Runs the login screen. A guest or Facebook login event locks the workflow and starts the
 * matching injected login action, if one is set; the action reports the outcome through a bool
 * callback. On success an exit action calling OnExitAction is registered and the workflow exits;
 * on failure it unlocks so another attempt can be made. After the controller loads,
 * LoginWorkflowInitialized is notified and a tracking event is published.
 */
using System;
using Evmefen.Prilaza.Presentation.Features.Login;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class LoginWorkflow : ControllerWorkflow<LoginController>, IListenerEventPayload<LoginEvents>
    {
        /// <summary>
        /// Supplied by the caller. Each action receives a completion callback and must invoke it
        /// with true or false; otherwise neither Unlock nor Exit is reached.
        /// </summary>
        public Action<Action<bool>> GuestLoginAction;
        public Action<Action<bool>> FacebookLoginAction;

        public Action OnExitAction;

        public bool IsHandled(LoginEvents eventPayload)
        {
            switch (eventPayload)
            {
                case LoginEvents.GuestLogin:
                    // If no action is set, the event is still reported as handled, but nothing
                    // happens.
                    if (GuestLoginAction!=null)
                    {
                        Lock();
                        GuestLoginAction(result =>
                        {
                            if (result)
                            {
                                // The exit action is registered just before Exit and only on
                                // success, so a failed attempt never runs OnExitAction.
                                RegisterOnExit(() =>
                                {
                                    if (OnExitAction!=null) OnExitAction();
                                });
                                Exit();
                            }
                            else
                            {
                                Unlock();
                            }
                        });
                    }

                    return true;
                case LoginEvents.FaceBookLogin:
                    if (FacebookLoginAction != null)
                    {
                        Lock();
                        FacebookLoginAction(result =>
                        {
                            if (result)
                            {
                                RegisterOnExit(() =>
                                {
                                    if (OnExitAction != null) OnExitAction();

                                });
                                Exit();
                            }
                            else
                            {
                                Unlock();
                            }
                        });
                    }

                    return true;
            }
            return false;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            Controller.Init();
            base.ControllerLoaded(isFinishedCallback);
            // Both notifications are sent after base.ControllerLoaded, once the controller has
            // been initialised.
            EventSystem.Notify(LoginEvents.LoginWorkflowInitialized);
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.LoginProcessLoadingLogin));
        }
    }
}

/*
 * Starts the app and handles login and connection-error dialogs. Init does one-time setup the
 * first time it runs: it registers a global fail-over handler that calls HttpError, publishes a
 * loading-started tracking event, registers an asset bundle listener and creates the app-start and
 * connection-error popup workflows. After that it starts the app-start workflow on every call. The
 * static helpers build prompt popups, and each popup model carries one or two BootstrapEvents that
 * IsHandled also switches on, so the popups and the switch form a chain of questions.
 * RebootRequiredProcessed clears view caches and calls Init again, but only when no other workflow
 * is running.
 */
using System.Linq;
using Facebook.Unity;
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Framework.Application;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Command;
using Evmefen.Shared.FailOver;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class BootstrapWorkflow :
        BaseWorkflow,
        IListenerEventPayload<BootstrapEvents>,
        IListenerEventPayload<CommunicationErrorEvent>
    {
        /// <summary>
        /// Created only inside the first Init, then initialised again on every later Init,
        /// including the one that RebootRequiredProcessed triggers.
        /// </summary>
        private AppStart.AppStartWorkflow appStartWorkflow;
        /// <summary>
        /// Created once and kept, so HttpError can check IsInitialized and show only one
        /// connection-error popup at a time.
        /// </summary>
        private PromptPopupWorkflow<BootstrapEvents> connectionErrorPopupWorkflow;

        /// <summary>
        /// Resolved from the IoC container on every read rather than cached.
        /// </summary>
        public ICommandPipeline CommandPipeline
        {
            get { return IoC.Get<ICommandPipeline>(); }
        }

        public IDataPackageRepository DataPackageRepository
        {
            get { return IoC.Get<IDataPackageRepository>(); }
        }

        /// <summary>
        /// Builds no popup itself. It sends HttpError through the event system so that
        /// IsHandled(CommunicationErrorEvent) shows the single shared connection-error popup.
        /// </summary>
        public static void ShowPopupForGuestLoginFail()
        {
            IoC.Get<IEventSystem>().Notify<CommunicationErrorEvent>(CommunicationErrorEvent.HttpError);
        }

        /// <summary>
        /// Startup variant: its only event is RebootRequired. ShowPopupForFacebookLoginFail passes
        /// null instead, so its popup leads to no follow-up event.
        /// </summary>
        public static void ShowPopupForFacebookLoginFailOnStartup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_FACEBOOK_LOGIN_FAIL_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FACEBOOK_LOGIN_FAIL_"),
                PromptPopupType.Ok,
                BootstrapEvents.RebootRequired);

            // Every popup helper makes a new workflow per call, sets Model and then calls Init, in
            // that order. Calling a helper twice can therefore open two popups.
            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        public static void ShowPopupForFacebookLoginFail()
        {
            PromptPopupModel<object> popupModel = new PromptPopupModel<object>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_FACEBOOK_LOGIN_FAIL_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FACEBOOK_LOGIN_FAIL_"),
                PromptPopupType.Ok, null);

            PromptPopupWorkflow<object> popupWorkflow = new PromptPopupWorkflow<object>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// YesNo question: one choice leads to CheckIfContinueExisitingFacebookAccount and the
        /// other to CheckIfContinueLocal. IsHandled maps each of these to its own confirmation
        /// popup.
        /// </summary>
        public static void ShowFacebookAlreadyConnectedPopup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_FACEBOOK_ALREADY_EXIST_LOGIN_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_FACEBOOK_ALREADY_EXIST_LOGIN_"),
                PromptPopupType.YesNo,
                BootstrapEvents.CheckIfContinueExisitingFacebookAccount,
                BootstrapEvents.CheckIfContinueLocal);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// Confirmation step. ReConnectWithFacebook stores the current access token and asks for a
        /// reboot, while ShowFacebookAlreadyConnectedPopup reopens the first question.
        /// </summary>
        public static void ShowCheckIfContinueExisitingFacebookAccountPopup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_LOSE_LOCAL_ACCOUNT_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_LOSE_LOCAL_ACCOUNT_"),
                PromptPopupType.OkCancel,
                BootstrapEvents.ReConnectWithFacebook,
                BootstrapEvents.ShowFacebookAlreadyConnectedPopup);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// Its first event is RebootRequired. This class has no case for RebootRequired and acts
        /// only on RebootRequiredProcessed, so the reboot itself happens outside this switch.
        /// </summary>
        public static void ShowCheckIfContinueLocalPopup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_CONTINUE_LOCAL_ACCOUNT_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_CONTINUE_LOCAL_ACCOUNT_"),
                PromptPopupType.Ok,
                BootstrapEvents.RebootRequired,
                BootstrapEvents.ShowFacebookAlreadyConnectedPopup);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        public static void ShowPopupForSocialLoginFail()
        {
            PromptPopupModel<object> popupModel = new PromptPopupModel<object>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_SOCIAL_LOGIN_FAIL_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SOCIAL_LOGIN_FAIL_"),
                PromptPopupType.Ok, null);

            PromptPopupWorkflow<object> popupWorkflow = new PromptPopupWorkflow<object>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        public static void ShowPopupForSocialLoginFailOnStartup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_SOCIAL_LOGIN_FAIL_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SOCIAL_LOGIN_FAIL_"),
                PromptPopupType.Ok,
                BootstrapEvents.RebootRequired);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// Social-login counterpart of ShowFacebookAlreadyConnectedPopup, using OkCancel and the
        /// social-specific follow-up events.
        /// </summary>
        public static void ShowPopupForSocialAlreadyConnected()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_SOCIAL_ALREADY_EXIST_LOGIN_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SOCIAL_ALREADY_EXIST_LOGIN_"),
                PromptPopupType.OkCancel,
                BootstrapEvents.CheckIfContinueExisitingSocialAccount,
                BootstrapEvents.CheckIfContinueLocal);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// Leads either to ReConnectWithSocial or back to ShowSocialAlreadyConnectedPopup. Unlike
        /// the Facebook path, ReConnectWithSocial stores no token before it asks for a reboot.
        /// </summary>
        public static void ShowCheckIfContinueExistingSocialAccountPopup()
        {
            PromptPopupModel<BootstrapEvents> popupModel = new PromptPopupModel<BootstrapEvents>(
                IoC.Get<ILoca>().Get("_INTERFACE_TITLE_LOSE_LOCAL_ACCOUNT_"),
                IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_LOSE_LOCAL_ACCOUNT_"),
                PromptPopupType.YesNo,
                BootstrapEvents.ReConnectWithSocial,
                BootstrapEvents.ShowSocialAlreadyConnectedPopup);

            PromptPopupWorkflow<BootstrapEvents> popupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            popupWorkflow.Model = popupModel;
            popupWorkflow.Init();
        }

        /// <summary>
        /// Mostly maps each event to one popup helper. It returns true for every value, including
        /// those without a case, such as RebootRequired.
        /// </summary>
        public override bool IsHandled(BootstrapEvents eventPayload)
        {
            IEventSystem eventSystem = IoC.Get<IEventSystem>();
            switch (eventPayload)
            {
                case BootstrapEvents.RebootRequiredProcessed:
                    Debug.Log("Rebooting: RebootRequiredProcess");
                    // Counts running workflows other than this one. Example: if this workflow and
                    // one popup workflow are still running, the count is 1 and nothing happens, so
                    // the reboot waits for a later RebootRequiredProcessed that arrives with
                    // nothing else running.
                    int workflowCount = BaseWorkflow.AllRunningWorkflows.Count((x) => { return !ReferenceEquals(x, this); });
                    if (workflowCount == 0)
                    {
                        // Clears both view caches before Init runs the app start again.
                        SingletonMonoBehaviour<FussballspielerBuilder>.Instance.ClearFussballspielerCache();
                        IoC.Get<IBuildingViewProvider>().ClearCache();
                        // If IsInitialized is still set, Init skips the one-time setup and only
                        // initialises appStartWorkflow again.
                        this.Init();
                    }
                    break;
                case BootstrapEvents.ShowFacebookAlreadyConnectedPopup:
                    ShowFacebookAlreadyConnectedPopup();
                    break;
                case BootstrapEvents.ShowPopupForFacebookLoginFailOnStartup:
                    ShowPopupForFacebookLoginFailOnStartup();
                    break;
                case BootstrapEvents.ShowPopupForFacebookLoginFail:
                    ShowPopupForFacebookLoginFail();
                    break;
                case BootstrapEvents.ShowPopupForGuestLoginFail:
                    ShowPopupForGuestLoginFail();
                    break;
                case BootstrapEvents.CheckIfContinueExisitingFacebookAccount:
                    ShowCheckIfContinueExisitingFacebookAccountPopup();
                    break;
                case BootstrapEvents.CheckIfContinueLocal:
                    ShowCheckIfContinueLocalPopup();
                    break;
                case BootstrapEvents.ReConnectWithFacebook:
                    Debug.LogWarning("Facebook: Connect to existing facebook and reboot!");
                    // Saves the SDK's current access token in player prefs before asking for the
                    // reboot.
                    IoC.Get<IPritatorPlayerPrefs>().SetFaceBookConnection(AccessToken.CurrentAccessToken);
                    eventSystem.Notify(BootstrapEvents.RebootRequired);
                    break;
                case BootstrapEvents.ShowSocialAlreadyConnectedPopup:
                    ShowPopupForSocialAlreadyConnected();
                    break;
                case BootstrapEvents.ShowPopupForSocialLoginFailOnStartup:
                    ShowPopupForSocialLoginFailOnStartup();
                    break;
                case BootstrapEvents.ShowPopupForSocialLoginFail:
                    ShowPopupForSocialLoginFail();
                    break;
                case BootstrapEvents.CheckIfContinueExisitingSocialAccount:
                    ShowCheckIfContinueExistingSocialAccountPopup();
                    break;
                case BootstrapEvents.ReConnectWithSocial:
                    Debug.LogWarning("Social Login: Connect to existing social account and reboot!");
                    eventSystem.Notify(BootstrapEvents.RebootRequired);
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only HttpError has a case, yet every value is reported as handled.
        /// </summary>
        public bool IsHandled(CommunicationErrorEvent eventPayload)
        {
            switch (eventPayload)
            {
                case CommunicationErrorEvent.HttpError:
                    HttpError();
                    break;
            }

            return true;
        }

        /// <summary>
        /// The IsInitialized guard keeps fail-over registration, tracking, listener registration
        /// and workflow creation to one run. The call after the guard runs on every Init.
        /// </summary>
        public override void Init()
        {
            if (!IsInitialized)
            {
                base.Init();

                // The handler calls HttpError, which reads connectionErrorPopupWorkflow. That
                // field is assigned further down in this block.
                RegisterFailOverChain();

                // Publishes a tracking event with network properties that marks the start of login
                // loading.
                IoC.Get<IPublishSubscribe>()
                    .Publish<ITrackingEvent>(
                        new AmplitudeEvent(
                            TrackingEvents.LoginProcessLoadingStarted,
                            new NetworkTrackingProperties().Init()));

                // Registered only on the first Init, so a reboot does not add a second listener.
                AssetBundleListener assetBundleListener = new AssetBundleListener();
                EventSystem.Register(assetBundleListener);
                this.appStartWorkflow = new AppStart.AppStartWorkflow();

                this.connectionErrorPopupWorkflow = new PromptPopupWorkflow<BootstrapEvents>();
            }

            // Runs on every call, which is how a reboot starts the app flow again.
            this.appStartWorkflow.Init();
        }

        /// <summary>
        /// Both pause and resume are passed straight to the registered IOnResume.
        /// </summary>
        public void OnResume()
        {
            IoC.Get<IOnResume>().OnResume();
        }

        public void OnPause()
        {
            IoC.Get<IOnResume>().OnPause();
        }

        private void HttpError()
        {
            // Clears every busy state before the popup appears, including when a popup is already
            // showing.
            IoC.Get<IBusyNotifier>().SetAllToDone();
            // While the popup workflow is initialised, further errors are ignored. Example: three
            // failing requests in a row produce one popup.
            if (!this.connectionErrorPopupWorkflow.IsInitialized)
            {
                this.connectionErrorPopupWorkflow.Model = new PromptPopupModel<BootstrapEvents>(
                    IoC.Get<IConnectionErrorLocaProvider>().GetVerbindungsfehlerTitel(),
                    IoC.Get<IConnectionErrorLocaProvider>().GetVerbindungsfehlerText(),
                    PromptPopupType.Ok,
                    BootstrapEvents.RebootRequired);
                this.connectionErrorPopupWorkflow.Init();
            }
        }

        private void RegisterFailOverChain()
        {
            // Passes HttpError as the callback that GlobalFailOverHandler is built with.
            FailOverFilter.RegisterFailOverChain(new GlobalFailOverHandler(this.HttpError));
        }
    }
}

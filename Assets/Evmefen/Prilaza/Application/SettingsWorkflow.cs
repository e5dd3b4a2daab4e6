using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Platform.OnResume;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Features.Settings;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Prilaza.Presentation.Music;
using Evmefen.Framework.Application;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Framework.Platform.SocialMedia;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using UnityEngine.Purchasing;

namespace Evmefen.Prilaza.Application {
  public class SettingsWorkflow : ControllerWorkflow<SettingsController>, IListenerEventPayload<SettingsEvents> {
    public IPritatorPlayerPrefs PlayerPrefs => IoC.Get<IPritatorPlayerPrefs>();
    public bool IsHandled(SettingsEvents eventPayload) {
      var eventSystem = IoC.Get<IEventSystem>();

      switch (eventPayload) {
        case SettingsEvents.LoginToFacebook:
          Controller.Lock();
          var loginRepo = IoC.Get<ILoginRepository>();
          loginRepo.ConnectToFacebook(result => {
            SetupData(() => {
              UpdateView();
              Controller.Unlock();

              switch (result) {
                case FacebookConnectResult.Connected:
                  eventSystem.Notify(BootstrapEvents.RebootRequired);
                  break;
                case FacebookConnectResult.AlreadyConnected:
                  eventSystem.Notify(BootstrapEvents.ShowFacebookAlreadyConnectedPopup);
                  break;
                case FacebookConnectResult.Failure:
                  eventSystem.Notify(BootstrapEvents.ShowPopupForFacebookLoginFail);
                  break;
              }
            });
          });
          return true;
        case SettingsEvents.DisconnectFacebook:
          IoC.Get<IPritatorPlayerPrefs>().DisableFacebookConnection();
          IoC.Get<IFacebook>().Logout();
          UpdateView();
          return true;
        case SettingsEvents.LogoutFromSocial:
          IoC.Get<IPritatorPlayerPrefs>().DisableSocialConnection();
          IoC.Get<ISocialPrilaza>().SignOut();
          UpdateView();
          return true;
        case SettingsEvents.ToggleMusicOn:
          PlayerPrefs.MuteMusic(false);
          MusicManager.Instance.Mute(false);
          MusicManager.Instance.StartStopMusic(false);
          UpdateView();
          return true;
        case SettingsEvents.ToggleMusicOff:
          PlayerPrefs.MuteMusic(true);
          MusicManager.Instance.Mute(true);
          MusicManager.Instance.StartStopMusic(true);
          UpdateView();
          return true;
        case SettingsEvents.ToggleSoundOn:
          PlayerPrefs.MuteSound(false);
          SoundSystem.Instance.Mute(false);
          UpdateView();
          return true;
        case SettingsEvents.ToggleSoundOff:
          PlayerPrefs.MuteSound(true);
          SoundSystem.Instance.Mute(true);
          UpdateView();
          return true;
        case SettingsEvents.ToggleNotificationOn:
          IoC.Get<IPushNotificationsRepository>().SetNotificationEnabledSetting(true);
          if (!IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled()) {
            IoC.Get<IPushNotificationsRepository>().TrackNotificationEnabled(false);
          }

          IoC.Get<IPushNotificationsRepository>().CheckForNotifications(NotificationType.GratisLootbox);
          UpdateView();
          return true;
        case SettingsEvents.ToggleNotificationOff:
          IoC.Get<IPushNotificationsRepository>().SetNotificationEnabledSetting(false);
          if (!IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled()) {
            IoC.Get<IPushNotificationsRepository>().TrackNotificationEnabled(false);
          }

          IoC.Get<INotificationHelper>().RemoveAllScheduledNotifications();
          UpdateView();
          return true;
        case SettingsEvents.ShowSupport:
          UnityEngine.Application.OpenURL(IoC.Get<ISettingsRepository>().GetSupportUrl());
          return true;
        case SettingsEvents.ShowPrivacy:
          UnityEngine.Application.OpenURL(IoC.Get<ISettingsRepository>().GetPrivacyUrl());
          return true;
        case SettingsEvents.ShowAgb:
          UnityEngine.Application.OpenURL(IoC.Get<ISettingsRepository>().GetAgbUrl());
          return true;
        case SettingsEvents.LanguageChanged:
          LanguageChanged();
          break;
        case SettingsEvents.LanguageChangedSubmitted:
          var newLoca = Controller.GetSelectedLanguage();
          PlayerPrefs.SetSelectedLanguage(newLoca);
          IoC.Get<ICultureProvider>().Reset();
          IoC.Get<ILoca>().Renew();
          IoC.Get<IEventSystem>().Notify(BootstrapEvents.RebootRequired);
          break;
        case SettingsEvents.LanguageChangedDenied:
          UpdateView();
          break;
        case SettingsEvents.ShowAchievements:
          var wasSuccessFull = IoC.Get<ISocialPrilaza>().ShowAchievements();
          if (!wasSuccessFull) {
            this.ShowSocialNotAvailableFlyup();
          }
          return true;
        case SettingsEvents.ShowInitNotificationPopup:
          IoC.Get<IPushNotificationsRepository>().ShowOSNotificationPopup();
          break;
        case SettingsEvents.LoginToSocial:
          IoC.Get<ISocialPrilaza>().GetSocialClientEnabled(status => {
            if (!status) {
              Controller.ShowSocialNotAvailableFlyup();
              return;
            }

            var repo = IoC.Get<ILoginRepository>();
            repo.ConnectToSocial(result => {
              Debug.Log($"Social: Connect to Social got the result: {result}");
              SetupData(() => {
                UpdateView();
                Controller.Unlock();

                switch (result) {
                  case SocialConnectResult.Connected:
                    eventSystem.Notify(BootstrapEvents.RebootRequired);
                    break;
                  case SocialConnectResult.AlreadyConnected:
                    eventSystem.Notify(BootstrapEvents.ShowSocialAlreadyConnectedPopup);
                    break;
                  case SocialConnectResult.Failure:
                    eventSystem.Notify(BootstrapEvents.ShowPopupForSocialLoginFail);
                    break;
                }
              });
            });
          });
          return true;
      }

      return false;
    }

    public override void Exit() {
      base.Exit();
      IoC.Get<IPublishSubscribe>().Unsubscribe<SettingsEvents>(ToString());
      IoC.Get<IPublishSubscribe>().Unsubscribe<IOnResume>(ToString());
    }

    protected override void ControllerLoaded(System.Action isFinishedCallback) {
      SetupData(() => {
        Controller.Init();
        base.ControllerLoaded(isFinishedCallback);

        IoC.Get<IPublishSubscribe>().Subscribe<SettingsEvents>(ToString(), (payload) => {
          UpdateView();
        });
        IoC.Get<IPublishSubscribe>().Subscribe<IOnResume>(ToString(), this.OnResume);
      });
    }

    private void UpdateView() {
      SetupData(() => {
        if (!IsInitialized) return;
        Controller.UpdateView();
      });
    }

    private void SetupData(System.Action callback) {
      GetSettingsWrapper((wrapper) => {
        Controller.SettingsWrapper = wrapper;
        callback.Invoke();
      });
    }

    private void LanguageChanged() {
      // We remove all busy flags, so we are able to switch the language from the start screen. Otherwise 
      // e.g. we would be stuck in the busy flag of the cloud save feature, if we switch on the start screen.
      // When the cloud save feature would be initialized onto the loading screen, we could remote this busy reset
      // and keep it inside the cloud save feature.
      IoC.Get<IBusyNotifier>().SetAllToDone();

      var loca = IoC.Get<ILoca>();
      var service = new PromptPopupModel<SettingsEvents> {
        YesEvent = SettingsEvents.LanguageChangedSubmitted,
        NoEvent = SettingsEvents.LanguageChangedDenied,
        Title = loca.Get("_INTERFACE_SETTINGS_CHANGELANGUAGE_PROMT_TITEL_"),
        Type = PromptPopupType.OkCancel,
        InfoText = loca.Get("_INTERFACE_SETTINGS_CHANGELANGUAGE_PROMT_INFO_")
      };
      var promptPopupWorkflow = new PromptPopupWorkflow<SettingsEvents>();
      promptPopupWorkflow.Model = service;
      promptPopupWorkflow.Init();
    }

    private void EditorNotImplemented() {
      #if UNITY_EDITOR
      EditorUtility.DisplayDialog("Facebook", "Not implemented", "Ok");
      #endif
    }

    private void OnResume(IOnResume resumeData) {
      UpdateView();
    }

    private void GetSettingsWrapper(System.Action<SettingsWrapper> callback) {
      var social = IoC.Get<ISocialPrilaza>();
      social.GetSocialConnectStatus(status => {
        var socialstatus = new SettingsWrapper {
          SupportId = IoC.Get<ISettingsRepository>().GetSupportId(),
          SocialConnectStatus = status,
          FacebookConnectStatus = IoC.Get<IFacebook>().GetFacebookConnectStatus(),
          CurrentLoca = IoC.Get<ICultureProvider>().Get().SelectedCulture.Name,
          IsMusicMuted = IoC.Get<IPritatorPlayerPrefs>().IsMusicMuted(),
          IsSoundMuted = IoC.Get<IPritatorPlayerPrefs>().IsSoundMuted(),
          IsNotificationEnabled = IoC.Get<IPushNotificationsRepository>().IsNotificationsEnabled(),
          IsOSNotificationDisabled = IoC.Get<IPushNotificationsRepository>().IsOSNotificationsDisabled(),
          HasComfiredInitialNotifications = IoC.Get<IPushNotificationsRepository>().HasComfiredInitialNotifications()
        };
        callback.Invoke(socialstatus);
      });
    }

    private void ShowSocialNotAvailableFlyup() {
      Controller.ShowSocialNotAvailableFlyup();
    }
  }
}

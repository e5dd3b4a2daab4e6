/*
 * Drives the settings screen: it fills localised labels, mirrors state from a SettingsWrapper onto
 * the toggles and buttons, and turns user actions into SettingsEvents. Most handlers raise an
 * event and then call UpdateButtons, which resets the controls from SettingsData. Those controls
 * therefore change only when the owner updates that data and calls UpdateView. Init parses the
 * language dropdown into display text and a parallel list of culture keys, which later selection
 * lookups index into.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.Enums;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public class SettingsView : BaseView
	{
        public Text SetingsTitle;
        public Text MusicLabel;
        public Text SoundLabel;
        public Text FaceBookButtonText;
        public Text NotificationButtonText;
        public Text SupportButtonText;
        public Text PrivacyButtonText;
        public Text AgbButtonText;
        public Text SupportIdLabel;
        public Text SupportIdValue;
        public Text SocialGamingButtonText;

        public Toggle MusicToggle;
        public Toggle SoundToggle;
        public Toggle NotificationToggle;
        public Button FacebookButton;
        public Button SocialButton;

        public Image SocialLogoImage;

        public Sprite FacebookConnectedSprite;
        public Sprite FacebookDisconnectedSprite;
        public Sprite GooglePlayGamesSprite;
        public Sprite AppleGameCenterSprite;

        public Sprite BlueButton;
        public Sprite RedButton;

        public Dropdown LanguageDropdown;

        public FlyUpView PleaseEnableNotificationsFlyUp;
        public FlyUpView PleaseEnableSocialFlyUp;
        public GameObject NotificationBellOn;
        public GameObject NotificationBellOff;

        /// <summary>
        /// Index the dropdown was last set to in code; OnLanguageSelected compares the user's
        /// choice against it to ignore reselecting the same language.
        /// </summary>
        private int languageDropdownIndex;
        /// <summary>
        /// Set when the toggle requested the initial notification popup; UpdateView copies the
        /// confirmation result onto the toggle and clears it.
        /// </summary>
        private bool hasRequestedNotificationPopUp;

        /// <summary>
        /// Culture keys parsed from the dropdown options, stored at the same indices as those
        /// options.
        /// </summary>
        List<string> locaKeys = new List<string>();

        public SettingsWrapper SettingsData { get; set; }

        /// <summary>
        /// SettingsData must be set first; SupportId and UpdateButtons read it here.
        /// </summary>
        public void Init()
        {
            SetingsTitle.text = Loca.Get("_INTERFACE_TITLE_SETTINGS_");
            MusicLabel.text = Loca.Get("_INTERFACE_CONTENT_SETTINGS_MUSIK_");
            SoundLabel.text = Loca.Get("_INTERFACE_CONTENT_SETTINGS_SOUND_");
            NotificationButtonText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_NOTIFICATIONS_");
            PleaseEnableNotificationsFlyUp.FlyUpText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_NOTIFICATIONS_FLYUP_ANDROID_");

            // SocialGamingButtonText is overridden in UpdateButtons()
            SocialLogoImage.sprite = GooglePlayGamesSprite;
            // Replaces the generic notification label set above with the Android text.
            NotificationButtonText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_NOTIFICATIONS_ANDROID_");
            PleaseEnableNotificationsFlyUp.Init(Loca.Get("_INTERFACE_BUTTON_SETTINGS_NOTIFICATIONS_FLYUP_ANDROID_"));
            PleaseEnableSocialFlyUp.Init(Loca.Get("_INTERFACE_BUTTON_SETTINGS_SOCIAL_FLYUP_NO_GOOGLEPLAY_"));

            SupportButtonText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_SUPPORT_");
            PrivacyButtonText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_PRIVACY_");
            AgbButtonText.text = Loca.Get("_INTERFACE_BUTTON_SETTINGS_AGB_");
            SupportIdLabel.text = Loca.Get("_INTERFACE_CONTENT_SETTINGS_SUPPORT_ID_");
            SupportIdValue.text = SettingsData.SupportId.ToStringLocaVar().GetValue();

            UpdateButtons();
            // The current culture name is matched case-insensitively against the option keys to
            // choose the starting selection.
            FillLanguageDropDown(IoC.Get<ICultureProvider>().Get().SelectedCulture.Name);

			SocialButton.onClick.AddListener(ToggleSocial);
            FacebookButton.onClick.AddListener(ToggleFacebook);
        }

        #region Event Handling

        public void ToggleMusic()
        {
            // Raises the event opposite to the toggle's current isOn; false gives ToggleMusicOn.
            // UpdateButtons then resets the toggle from SettingsData, so it follows that data
            // rather than the click.
            bool wasOn = MusicToggle.isOn;
            EventSystem.Notify(!wasOn ? SettingsEvents.ToggleMusicOn : SettingsEvents.ToggleMusicOff);
            UpdateButtons();
        }

        public void ToggleSound()
        {
            bool wasOn = SoundToggle.isOn;
            EventSystem.Notify(!wasOn ? SettingsEvents.ToggleSoundOn : SettingsEvents.ToggleSoundOff);
            UpdateButtons();
        }

        /// <summary>
        /// Three cases in order. If isOn is true, initial notifications are unconfirmed and nothing
        /// is pending, it requests the initial popup. If isOn is true and OS notifications are
        /// disabled, it shows the enable flyup. Otherwise it flips the bells and raises On when
        /// isOn was false, Off when true.
        /// </summary>
        public void ToggleNotifications()
        {
            bool wasOn = NotificationToggle.isOn;

            if (wasOn && !SettingsData.HasComfiredInitialNotifications && !hasRequestedNotificationPopUp)
            {
                EventSystem.Notify(SettingsEvents.ShowInitNotificationPopup);
                // Restores the toggle from IsNotificationEnabled until the popup result arrives
                // through UpdateView.
                UpdateButtons();
                hasRequestedNotificationPopUp = true;
                return;
            }

            if (wasOn && SettingsData.IsOSNotificationDisabled)
            {
                UpdateButtons();
                PleaseEnableNotificationsFlyUp.SpawnFlyUpText();
                return;
            }

            // Only this path switches the bell icons; UpdateButtons never sets them.
            NotificationBellOn.SetActive(!wasOn);
            NotificationBellOff.SetActive(wasOn);

            EventSystem.Notify(!wasOn ? SettingsEvents.ToggleNotificationOn : SettingsEvents.ToggleNotificationOff);
        }

        public void ToggleFacebook()
        {
            // Only ConnectionLogedIn raises a disconnect; every other status, NoConnection
            // included, raises a login request.
            EventSystem.Notify(SettingsData.FacebookConnectStatus == FacebookConnectStatus.ConnectionLogedIn ? SettingsEvents.DisconnectFacebook : SettingsEvents.LoginToFacebook);
            UpdateButtons();
        }

        public void ToggleSocial()
        {
            EventSystem.Notify(SettingsData.SocialConnectStatus == SocialConnectStatus.ConnectionLogedIn ? SettingsEvents.LogoutFromSocial : SettingsEvents.LoginToSocial);
            UpdateButtons();
        }

        public void ShowSupport()
        {
            EventSystem.Notify(SettingsEvents.ShowSupport);
        }

        public void ShowPrivacy()
        {
            EventSystem.Notify(SettingsEvents.ShowPrivacy);
        }

        public void ShowAgb()
        {
            EventSystem.Notify(SettingsEvents.ShowAgb);
        }

        public void ShowAchievements()
        {
            EventSystem.Notify(SettingsEvents.ShowAchievements);
        }

        #endregion

        /// <summary>
        /// The music and sound toggles show the inverse of their muted flags; the notification
        /// toggle shows IsNotificationEnabled directly.
        /// </summary>
        public void UpdateButtons()
        {
            MusicToggle.isOn = !SettingsData.IsMusicMuted;
            SoundToggle.isOn = !SettingsData.IsSoundMuted;

            NotificationToggle.isOn = SettingsData.IsNotificationEnabled;

            UpdateSocialGamingButton();
            UpdateFacebookButton();
        }

        /// <summary>
        /// NoConnection gives the red button with disconnected text; any other status gives blue,
        /// and the logged-in text appears only for ConnectionLogedIn.
        /// </summary>
        void UpdateSocialGamingButton()
        {
            // defaults to disconnected
            Sprite buttonSprite = RedButton;
            string buttonText = Loca.Get("_INTERFACE_BUTTON_SETTINGS_SOCIAL_DISCONNECTED_");

            // check if social is available
            if (SettingsData.SocialConnectStatus != SocialConnectStatus.NoConnection)
            {
                buttonSprite = BlueButton;
                buttonText = Loca.Get(SettingsData.SocialConnectStatus != SocialConnectStatus.ConnectionLogedIn ? "_INTERFACE_BUTTON_SETTINGS_SOCIAL_CONNECTED_LOGGED_OUT_" : "_INTERFACE_BUTTON_SETTINGS_SOCIAL_CONNECTED_LOGGED_IN_");
            }

            // update button
            SocialButton.image.sprite = buttonSprite;
            SocialGamingButtonText.text = buttonText;
        }

        /// <summary>
        /// Same three-state mapping as the social button, using the Facebook sprites and keys.
        /// </summary>
        void UpdateFacebookButton()
        {
            // defaults to disconnected
            Sprite buttonSprite = FacebookDisconnectedSprite;
            string buttonText = Loca.Get("_INTERFACE_BUTTON_SETTINGS_FACEBOOK_DISCONNECTED_");

            // check if facebook is available
            if (SettingsData.FacebookConnectStatus != FacebookConnectStatus.NoConnection)
            {
                buttonSprite = FacebookConnectedSprite;
                buttonText = Loca.Get(SettingsData.FacebookConnectStatus != FacebookConnectStatus.ConnectionLogedIn ? "_INTERFACE_BUTTON_SETTINGS_FACEBOOK_CONNECTED_LOGGED_OUT_" : "_INTERFACE_BUTTON_SETTINGS_FACEBOOK_CONNECTED_LOGGED_IN_");
            }

            FacebookButton.image.sprite = buttonSprite;
            FaceBookButtonText.text = buttonText;
        }

        /// <summary>
        /// Example: filled at index 2, picking 2 does nothing and picking 0 raises LanguageChanged.
        /// The remembered index is not updated here; the new key is read through
        /// GetSelectedLanguage.
        /// </summary>
        public void OnLanguageSelected()
        {
            var selection = LanguageDropdown.value;
            if (languageDropdownIndex == selection) {
                return;
            }
            IoC.Get<Framework.Platform.EventSystem.IEventSystem>().Notify(SettingsEvents.LanguageChanged);
        }

        public string GetSelectedLanguage()
        {
            // The dropdown value indexes locaKeys directly, so options and keys must stay in the
            // order FillLanguageDropDown built.
            var i = LanguageDropdown.value;
            var locaKey = locaKeys[i];
            return locaKey;
        }

        /// <summary>
        /// Sizes the list canvas to about 60 per item plus 35 in total; it needs at least one
        /// option, because itemCount is a divisor.
        /// </summary>
        public void CorrectDropDownSize()
        {
            var itemCount = LanguageDropdown.options.Count;
            var canvas = LanguageDropdown.transform.GetComponentInChildren<Canvas>();
            var rect = canvas.transform.GetRectTransform();
            var sizeDelta = rect.sizeDelta;

            int off = 35;
            // Integer division: 4 items give (60 + 8) * 4 = 272, and 1 item gives 95.
            sizeDelta.y = (60 + (off/itemCount)) * itemCount;

            canvas.transform.GetRectTransform().sizeDelta = sizeDelta;
        }


        /// <summary>
        /// Resyncs buttons and the language selection from SettingsData. If the initial popup was
        /// requested, it then sets the toggle to the confirmation result and clears that request.
        /// </summary>
        public void UpdateView()
        {
            UpdateButtons();
            SetSelectedLanguage();
            
            if (hasRequestedNotificationPopUp) {
                NotificationToggle.isOn = SettingsData.HasComfiredInitialNotifications;
                hasRequestedNotificationPopUp = false;
            }
        }

        public void ShowSocialNotAvailableFlyup() {
            PleaseEnableSocialFlyUp.SpawnFlyUpText();
        }

        /// <summary>
        /// Each option text must read display,key. The part before the first comma becomes the
        /// shown text and the second part goes into locaKeys. For example, English,en shows English
        /// and stores en. An option without a comma throws on splittedText[1].
        /// </summary>
        void FillLanguageDropDown(String currentCultureLocaKey)
        {
            List<Dropdown.OptionData> options = LanguageDropdown.options;
            // Stays 0 when no key matches the culture, so the first option is selected.
            var language = 0;
            for (int index = 0; index < options.Count; index++)
            {
                Dropdown.OptionData option = options[index];
                var parsableText = option.text;
                var splittedText = parsableText.Split(',');
                var locastring = splittedText[0];
                var locakey = splittedText[1];
                option.text = locastring;

                locaKeys.Add(locakey);

                var languageFound = currentCultureLocaKey.Equals(locakey, StringComparison.OrdinalIgnoreCase);
                if (languageFound)
                {
                    LanguageDropdown.captionText.text = option.text;
                    LanguageDropdown.captionImage.sprite = option.image;
                    language = index;
                }
                
                options[index] = option;
            }  

            // The chained assignment stores languageDropdownIndex before value, so an
            // OnLanguageSelected call during the change sees them equal and raises nothing.
            LanguageDropdown.value = languageDropdownIndex = language;
            LanguageDropdown.RefreshShownValue();
        }

        /// <summary>
        /// IndexOf matches CurrentLoca exactly and case-sensitively, unlike the fill step; an
        /// unknown or null key leaves the selection unchanged.
        /// </summary>
        private void SetSelectedLanguage()
        {
            var locaIndex = locaKeys.IndexOf(SettingsData.CurrentLoca);

            if (locaIndex == -1) {
                return;
            }

            LanguageDropdown.value = languageDropdownIndex = locaIndex;
        }
	}
}

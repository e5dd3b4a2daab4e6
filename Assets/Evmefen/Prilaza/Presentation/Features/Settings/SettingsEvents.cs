/*
 * Settings events; the music, sound and notification toggles use separate On and Off members
 * instead of a flag.
 */
namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public enum SettingsEvents
	{
		LoginToFacebook,
		ToggleMusicOn,
		ToggleMusicOff,
		ToggleSoundOn,
		ToggleSoundOff,
		ShowSupport,
		ShowPrivacy,
		ShowAgb,
		DisconnectFacebook,
		LanguageChanged,
		LanguageChangedSubmitted,
		LanguageChangedDenied,
		ToggleNotificationOn,
		ToggleNotificationOff,
		LoginToSocial,
		ShowAchievements,
		ShowInitNotificationPopup,
		LogoutFromSocial
	}
}

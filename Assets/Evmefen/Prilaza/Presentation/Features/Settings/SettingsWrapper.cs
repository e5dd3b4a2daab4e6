/*
 * Holds the settings screen's state as plain settable properties: support id, connection statuses,
 * mute and notification flags and the current language key. SettingsView reads it, and it has no
 * logic of its own.
 */
using System;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public class SettingsWrapper
    {
        public String SupportId { get; set; }
        public SocialConnectStatus SocialConnectStatus { get; set; }
        public FacebookConnectStatus FacebookConnectStatus { get; set; }
        public bool IsMusicMuted { get; set; }
        public bool IsSoundMuted { get; set; }
        public bool IsNotificationEnabled { get; set; }
        public bool IsOSNotificationDisabled { get; set; }
        public bool HasComfiredInitialNotifications { get; set; }
        /// <summary>
        /// Compared exactly against the dropdown keys when the view syncs its language selection.
        /// </summary>
        public String CurrentLoca { get; set; }
    }
}

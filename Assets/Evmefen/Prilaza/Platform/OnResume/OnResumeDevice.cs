/*
 * Handles the app gaining and losing focus on a device. On resume it reapplies the stored music
 * mute setting, then publishes itself to IOnResume subscribers and publishes a focus-gained
 * tracking event. On pause it publishes only a focus-lost tracking event. Reboot prevention is
 * switched on at construction.
 */
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.OnResume
{
    public class OnResumeDevice : IOnResume
    {
        

        public OnResumeDevice()
        {
            IsPreventReboot = true;
        }

        public bool IsPreventReboot { get; set; }

        public void OnResume()
        {
            var isMusicMuted = IoC.Get<IPritatorPlayerPrefs>().IsMusicMuted();
            IoC.Get<IMusicManager>().Mute(isMusicMuted);
            
            IoC.Get<IPublishSubscribe>().Publish<IOnResume>(this);
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.AppFocusGot));
        }

        public void OnPause()
        {
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.AppFocusLost));
        }

    }
}

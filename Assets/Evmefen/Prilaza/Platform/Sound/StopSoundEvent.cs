/*
 * Asks SoundSystem to stop and clear the audio source at this channel's index.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public class StopSoundEvent
    {
        public SpielberichtSoundChannel AudioChannel { get; set; }
    }
}

/*
 * Sound request for match report sounds, whose clip and channel indexes are the integer values of
 * SpielberichtSound and AudioChannel.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public class SpielberichtSoundEvent : BaseSoundEvent
    {
        public SpielberichtSounds SpielberichtSound { get; set; }

        public SpielberichtSoundChannel AudioChannel { get; set; }

        public override int GetSoundIndex()
        {
            return (int)SpielberichtSound;
        }

        public override int GetChannelIndex()
        {
            return (int)AudioChannel;
        }
    }
}

/*
 * Sound request for claiming a lootbox, whose clip and channel indexes are the integer values of
 * its two enum properties; SoundSystem uses these as the dictionary key and the audio source
 * index.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public class ClaimLootboxSoundEvent : BaseSoundEvent
    {
        public ClaimLootboxSounds ClaimLootboxSound { get; set; }

        public ClaimLootboxSoundChannel ClaimLootboxSoundChannel { get; set; }

        public override int GetSoundIndex()
        {
            return (int)ClaimLootboxSound;
        }

        public override int GetChannelIndex()
        {
            return (int)ClaimLootboxSoundChannel;
        }
    }
}

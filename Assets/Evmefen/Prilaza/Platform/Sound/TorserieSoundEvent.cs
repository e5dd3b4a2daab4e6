/*
 * Sound request whose clip index comes from TorserieSound. SoundSystem ignores its channel index
 * and rotates impact sounds across the channels.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public class TorserieSoundEvent : BaseSoundEvent
    {
        public TorserieSounds TorserieSound { get; set; }

        public TorserieSoundChannel TorserieSoundChannel { get; set; }

        public override int GetSoundIndex()
        {
            return (int)TorserieSound;
        }

        public override int GetChannelIndex()
        {
            return (int)TorserieSoundChannel;
        }
    }
}

/*
 * Abstract sound request that subclasses map to an integer clip index and channel index, with
 * looping off by default.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public abstract class BaseSoundEvent
    {
        public bool Loop { get; set; }

        public abstract int GetSoundIndex();

        public abstract int GetChannelIndex();

        public BaseSoundEvent()
        {
            Loop = false;
        }
    }
}

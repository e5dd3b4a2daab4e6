/*
 * Sound request whose clip index and channel index are the integer values of its ErgebnisSounds
 * and ErgebnisSoundChannel enum properties.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public class ErgebnisSoundEvent : BaseSoundEvent
    {
        public ErgebnisSounds ErgebnisSound { get; set; }

        public ErgebnisSoundChannel ErgebnisSoundChannel { get; set; }

        public override int GetSoundIndex()
        {
            return (int)ErgebnisSound;
        }

        public override int GetChannelIndex()
        {
            return (int)ErgebnisSoundChannel;
        }
    }
}

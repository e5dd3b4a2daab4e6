/*
 * Seven channels, Channel1 to Channel7, with implicit values 0 to 6.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    public enum AudioChannels
    {
        Channel1,
        Channel2,
        Channel3,
        Channel4,
        Channel5,
        Channel6,
        Channel7
    }
}

/*
 * Contract for a player that can start and stop its sound.
 */
namespace Assets.Evmefen.Prilaza.Domain
{
    public interface ISpielberichtAtmoPlayer
    {
        void Play();

        void Stop();
    }
}

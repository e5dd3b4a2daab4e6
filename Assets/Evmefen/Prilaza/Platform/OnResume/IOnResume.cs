/*
 * Pair of callbacks, OnResume and OnPause, for app lifecycle changes.
 */
namespace Evmefen.Prilaza.Platform.OnResume
{
    public interface IOnResume
    {
        void OnResume();
        void OnPause();
    }
}

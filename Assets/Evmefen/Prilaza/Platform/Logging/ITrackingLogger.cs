/*
 * Tracking logger contract with a single Init call.
 */
namespace Evmefen.Prilaza.Platform.Logging
{
    public interface ITrackingLogger
    {
        void Init();
    }
}

/*
 * Per-payload-type listener check: IsHandled takes a TEventPayload and returns a bool.
 */
namespace Evmefen.Framework.Platform.EventSystem
{
    public interface IListenerEventPayload<TEventPayload>
    {
        bool IsHandled(TEventPayload eventPayload);
    }
}

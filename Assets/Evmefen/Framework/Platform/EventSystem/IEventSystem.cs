/*
 * Publish-subscribe contract that registers and deregisters IListener objects and dispatches
 * payloads of any type through a generic Notify that returns a bool.
 */
namespace Evmefen.Framework.Platform.EventSystem
{
    public interface IEventSystem
	{
		bool SentToPublischSubscribe { get; set; }
        void Register(IListener listener);
        void Deregister(IListener listener);
        bool Notify<TEventPayload>(TEventPayload eventPayload);
        void DeregisterOnlyMyself(IListener listener);
    }
}

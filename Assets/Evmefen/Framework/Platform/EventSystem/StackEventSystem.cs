/*
 * Keeps listeners on a stack and offers each event to them from newest to oldest. When
 * SentToPublischSubscribe is set, every event is also published first, whether or not a listener
 * handles it.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Framework.Platform.EventSystem
{
    /// <summary>
    /// Event system whose listeners form a stack: the last registered listener is asked first, and the first one
    /// that handles an event ends it. Deregistering a listener also removes the auto deregistering listeners above it.
    /// </summary>
    public class StackEventSystem : ISceneEventSystem
    {
        /// <summary>
        /// Ordered by registration: the end of the list is the top of the stack.
        /// </summary>
        private readonly List<IListener> listeners = new List<IListener>();

        public bool SentToPublischSubscribe { get; set; }

        public void Register(IListener listener)
        {
            // Registering the same listener twice keeps its first position.
            if (!this.listeners.Contains(listener))
            {
                this.listeners.Add(listener);
            }
        }

        /// <summary>
        /// With [A, B(auto), C(not auto)], Deregister(A) removes B and A and keeps C; an unknown
        /// listener is ignored.
        /// </summary>
        public void Deregister(IListener listener)
        {
            int index = this.listeners.IndexOf(listener);
            if (index < 0)
            {
                return;
            }

            // The loop runs downward so that RemoveAt does not shift entries that have not been
            // visited yet.
            for (int i = this.listeners.Count - 1; i > index; i--)
            {
                if (this.listeners[i].AutoDeregister)
                {
                    this.listeners.RemoveAt(i);
                }
            }

            this.listeners.RemoveAt(index);
        }

        public void DeregisterOnlyMyself(IListener listener)
        {
            // Listeners above this one are left in place.
            this.listeners.Remove(listener);
        }

        public bool Notify<TEventPayload>(TEventPayload eventPayload)
        {
            if (this.SentToPublischSubscribe)
            {
                IoC.Get<IPublishSubscribe>().Publish(new EventSystemEvent { EventPayloadType = typeof(TEventPayload), EventPayload = eventPayload });
            }

            // A reversed copy is iterated so handlers may register or deregister while it runs;
            // the Contains check skips listeners that an earlier handler removed.
            foreach (var listener in this.listeners.AsEnumerable().Reverse().ToList())
            {
                var payloadListener = listener as IListenerEventPayload<TEventPayload>;
                if (payloadListener != null && this.listeners.Contains(listener) && payloadListener.IsHandled(eventPayload))
                {
                    // Returns true as soon as one listener handles the event; listeners below it
                    // are not asked. It returns false when none does.
                    return true;
                }
            }

            return false;
        }
    }
}

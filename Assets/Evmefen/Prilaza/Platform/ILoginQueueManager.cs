/*
 * Queues Action<Action> delegates, each handed an Action argument, and sets one
 * all-queues-completed callback.
 */
using System;

namespace Evmefen.Prilaza.Platform
{
    public interface ILoginQueueManager
    {
        void Enqueue(Action<Action> enqueue);
        void SetAllQueuesCompletedTrigger(Action onCompleted);
    }
}

using System;
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;


namespace Evmefen.Prilaza.Platform
{
    public class LoginQueueManager : ILoginQueueManager
    {
        private int queueCounter;
        private Action onAllQueuesComplete;

        /// <summary>
        /// Use to Wait bevore next action after login is done
        /// </summary>
        public LoginQueueManager()
        {
        }

        // ############ Functions ############
        /// <summary>
        /// Use to Wait until login is done until next action will be triggered
        /// </summary>
        /// <param name="enqueue">The action that triggers until login is done</param>
        public void Enqueue(Action<Action> enqueue)
        {
            #region Add Queue Action
            // Counted before invoking, so a callback called synchronously balances it instead of
            // leaving the count stuck at one.
            queueCounter++;
            // Each action must call the callback exactly once.
            enqueue.Invoke(OnDequeueing);

            #endregion
        }

        public void SetAllQueuesCompletedTrigger(Action onCompleted)
        {
            // Fires at once if nothing is pending; the trigger is kept and fires again whenever
            // later queues drain.
            onAllQueuesComplete = onCompleted;
            HasFinishedAllQueues();
        }

        private void HasFinishedAllQueues()
        {
            if (queueCounter <= 0)
            {
                // Clamps extra callbacks so the next Enqueue starts counting from zero.
                queueCounter = 0;
                onAllQueuesComplete?.Invoke();
            }
        }

        private void OnDequeueing()
        {
            queueCounter--;
            HasFinishedAllQueues();
        }

    }
}

/*
 * Opens a LootboxGebaeudeWorkflow when a lootbox building that has a lootbox is interacted with.
 * Init sets the base workflow flags, subscribes to building and lootbox repository payloads under
 * the type name and then calls base.Init; Exit unsubscribes with the same key.
 * OnAufladungenUpdated scans lootbox buildings in repository order and opens the first one whose
 * temporary opening conditions are above zero.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.Main
{
    public class LootboxGebaeudeMainWorkflow : BaseWorkflow,
        IListenerEventPayload<VereinsgelaendeEventPayload>
    {
        public void Init()
        {
            // Both flags are set before base.Init so they are in place when it runs.
            AddToAllRunningWorkflow = false;
            OnlyRemoveMyself = true;

            IoC.Get<IPublishSubscribe>().Subscribe<GebaeudeRepositoryEventsPayload>(GetType().Name, OnGebaeudeRepositoryEventsPayload);
            IoC.Get<IPublishSubscribe>().Subscribe<LootboxRepositoryEventPayload>(GetType().Name, LootboxRepositoryEvent);

            base.Init();
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<GebaeudeRepositoryEventsPayload>(GetType().Name);
            IoC.Get<IPublishSubscribe>().Unsubscribe<LootboxRepositoryEventPayload>(GetType().Name);

            base.Exit();
        }

        public bool IsHandled(VereinsgelaendeEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case VereinsgelaendeEvents.Interacted:
                {
                    if (eventPayload.GebaeudeTyp == GebaeudeTyp.Lootbox)
                    {
                        // Only lootbox-typed buildings open a screen; other interactions fall
                        // through.
                        OnGebaeudeLootboxInteracted(eventPayload.GebaeudeInstanceId);
                    }

                    break;
                }
            }

            // Always returns false, so the interaction is never reported as handled here, even
            // when a screen was opened.
            return false;
        }

        /// <summary>
        /// Stops at the first match. Example: counts 0, 2 and 1 for three buildings open only the
        /// second and return true; with all zero nothing opens and the result is false.
        /// </summary>
        public bool OnAufladungenUpdated()
        {
            var boxen = IoC.Get<IGebaeudeRepository>().GetLootboxGebaeudeInstances();

            foreach (var box in boxen)
            {
                if (HandleAufladungen(box))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnGebaeudeRepositoryEventsPayload(GebaeudeRepositoryEventsPayload eventData)
        {
            var wrapper = eventData.Wrapper;
    
            if (!IsLootboxBuilding(wrapper))
            {
                return;
            }

            var ev = eventData.Event;
            switch (ev)
            {
                case GebaeudeRepositoryEvents.GebaeudeAbgeholt:
                    break;
            }
        }

        private void OnGebaeudeLootboxInteracted(long gebaeudeInstanceId)
        {
            var lootbox = IoC.Get<ILootboxRepository>().GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            // A building without a lootbox opens nothing and reports no error.
            if (lootbox == null)
            {
                return;
            }

            new LootboxGebaeudeWorkflow().Init(gebaeudeInstanceId);
        }

        private void LootboxRepositoryEvent(LootboxRepositoryEventPayload lootboxRepositoryEvent)
        {
            var lootboxStateWrapper = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(lootboxRepositoryEvent.GebaeudeInstanceId);
            if (lootboxStateWrapper == null)
            {
                return;
            }
        }

        private bool IsLootboxBuilding(GebaeudeWrapper wrapper)
        {
            // Expects a wrapper with an Entity; the type check reads it directly.
            return wrapper.Entity.GebaeudeTyp == GebaeudeTyp.Lootbox;
        }

        private bool HandleAufladungen(GebaeudeWrapper wrapper)
        {
            var temporaryAufladungen = IoC.Get<ILootboxRepository>()
                .GetTemporaryOeffnungsBedinungen(wrapper.GebaeudeInstanceId, false);
            // Any positive count opens the building through the same path as a tap.
            if (temporaryAufladungen > 0)
            {
                OnGebaeudeLootboxInteracted(wrapper.GebaeudeInstanceId);
                return true;
            }
            
            return false;
        }
    }
}

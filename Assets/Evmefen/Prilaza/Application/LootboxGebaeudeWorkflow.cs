/*
 * Drives the screen for one lootbox building, identified by the instance id passed to Init. Init
 * stores that id, caches the lootbox's opening condition, removes push notification 1 and
 * subscribes to lootbox repository events; ControllerLoaded then fills the controller with the
 * lootbox state and building wrappers. Claim button presses go through the repository, whose
 * callback starts a ClaimLootboxWorkflow and rebuilds the view, and finished charge timers for
 * this building also trigger a rebuild. UpdateController records whether a Tore box ever stood at
 * full charges, and Unlock hands that flag to the repository. Exit drops the subscription under
 * the same type-name key Init used.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Presentation.Features.Aufwerten;
using Evmefen.Prilaza.Presentation.Features.LootboxGebaeude;
using Evmefen.Prilaza.Presentation.Features.TorserieLootbox;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using PlayMaker.CustomActions.Event;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
    public class LootboxGebaeudeWorkflow : ControllerWorkflow<LootboxGebaeudeController>,
        IListenerEventPayload<LootboxEvents>,
        IListenerEventPayload<PlaymakerEvent>,
        IPresentationActivatable,
        IListenerEventPayload<AufwertenPayloadEvents>
    {
        /// <summary>
        /// Set to true by UpdateController when a Tore lootbox has all its charges; nothing here
        /// resets it, so it stays true for the rest of this workflow's life.
        /// </summary>
        private bool alleLootboxenWarenVerfuegbar = false;
        private long gebaeudeInstanceId;
        /// <summary>
        /// Taken from the lootbox in Init; keeps the enum's default value when the building has no
        /// lootbox.
        /// </summary>
        private LootboxBedingung lootboxBedingung;
        
        public ILootboxRepository LootboxRepository => IoC.Get<ILootboxRepository>();

        public IPritatorPlayerPrefs PlayerPrefs => IoC.Get<IPritatorPlayerPrefs>();

        /// <summary>
        /// Only LootboxClaimable is consumed; any other value returns false.
        /// </summary>
        public bool IsHandled(PlaymakerEvent eventPayload)
        {
            if (eventPayload == PlaymakerEvent.LootboxClaimable)
            {
                Controller.StartLootboxClaimableFsm();
                return true;
            }

            return false;
        }

        public override void Unlock()
        {
            base.Unlock();
            // Runs before the repository call so the flag also reflects the charges at unlock
            // time.
            UpdateController(false);

            IoC.Get<ILootboxRepository>().CheckIfAllLootboxesAreCollectedInOneGo(gebaeudeInstanceId, alleLootboxenWarenVerfuegbar);
        }

        public virtual bool IsHandled(LootboxEvents eventPayload)
        {
            switch (eventPayload)
            {
                case LootboxEvents.SerieClaimButtonPressed:
                    // Both claim cases return true even when nothing is claimable, so the press
                    // counts as handled either way.
                    if (LootboxRepository.IsClaimable(gebaeudeInstanceId))
                    {
                        // The tracking event goes out only for the Aufwertung condition and is
                        // published before the claim request, so it does not wait for the claim
                        // callback.
                        if (lootboxBedingung == LootboxBedingung.Aufwertung)
                        {
                            var tracker = IoC.Get<IPublishSubscribe>();
                            tracker.Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.GoalcomboRewardCollected));
                        }


                        // The callback gets the claimed content; the claim workflow starts first
                        // and the view is rebuilt after it.
                        IoC.Get<ILootboxRepository>().Claim(gebaeudeInstanceId, content =>
                        {
                            new ClaimLootboxWorkflow(content, true).Init();
                            UpdateController(true);
                        });
                    }
                    return true;
                case LootboxEvents.GratisClaimButtonPressed:
                    if (LootboxRepository.IsClaimable(gebaeudeInstanceId))
                    {
                        LootboxRepository.Claim(gebaeudeInstanceId, content =>
                        {
                            new ClaimLootboxWorkflow(content, true).Init();
                            UpdateController(true);
                        });
                    }
                    return true;
                case LootboxEvents.AufwertenInteracted:
                    // Opens the upgrade flow for this same building; the result comes back as
                    // AufwertenCompleted below.
                    new AufwertenWorkflow().Init(gebaeudeInstanceId);
                    return true;
                case LootboxEvents.UpdateView:
                    UpdateController(true);
                    return true;
            }
            return false;
        }

        public bool IsHandled(AufwertenPayloadEvents eventPayload)
        {
            switch (eventPayload.Ev)
            {
                case AufwertenEvents.AufwertenCompleted:
                {
                    // Re-reads the building after the upgrade so the controller shows its new
                    // level.
                    var wrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
                    Controller.UpdateGebaeudeStufe(wrapper);
                }
                    break;
            }
            // Returns false even after updating, so the event is not reported as handled.
            return false;
        }

        public override void Exit()
        {
            base.Exit();

            IoC.Get<IPublishSubscribe>().Unsubscribe<LootboxRepositoryEventPayload>(GetType().Name);
        }

        public void Init(long gebaeudeInstanceId)
        {
            base.Init();
            this.gebaeudeInstanceId = gebaeudeInstanceId;
            // A missing lootbox is tolerated here: lootboxBedingung then keeps its default.
            var lootbox = IoC.Get<ILootboxRepository>().GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            
            if (lootbox != null)
            {
                lootboxBedingung = lootbox.OeffnungsBedingung;
            }

            IoC.Get<IPushNotificationsRepository>().RemoveNotification(1);
            // The subscriber key is the type name, which Exit passes to Unsubscribe to remove this
            // handler.
            IoC.Get<IPublishSubscribe>().Subscribe<LootboxRepositoryEventPayload>(GetType().Name, OnTimerOverEvent);
        }

        /// <summary>
        /// Reads fresh state, building and lootbox each call. Example: a Tore box with 3 of 3
        /// charges sets the flag; at 2 of 3 the flag keeps whatever value it already had.
        /// </summary>
        protected void UpdateController(bool rebuild)
        {
            var state = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(gebaeudeInstanceId);
            var gebaeude = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
            var lb = IoC.Get<ILootboxRepository>().GetLootboxByGebaeudeInstance(gebaeudeInstanceId);

            if (lb.OeffnungsBedingung == LootboxBedingung.Tore && state.GetAufladungen() == state.GetMaxAufladungen())
            {
                alleLootboxenWarenVerfuegbar = true;
            }
    
            Controller.UpdateView(state, gebaeude, rebuild);
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            var state = IoC.Get<ILootboxRepository>().GetLootboxStateWrapper(gebaeudeInstanceId, true);
            var gebaeude = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);

            Controller.Init(state, gebaeude);

            base.ControllerLoaded(isFinishedCallback);
        }

        /// <summary>
        /// Tore lootboxes get their own screen type; every other condition uses the base type.
        /// </summary>
        protected override Evmefen.Shared.Entities.ScreenTyp GetScreenTyp()
        {
            if (lootboxBedingung == LootboxBedingung.Tore)
            {
                return Evmefen.Shared.Entities.ScreenTyp.LootboxTorserieUpdated;
            }
    
            return base.GetScreenTyp();
        }

        private void OnTimerOverEvent(LootboxRepositoryEventPayload eventPayload)
        {
            // The subscription delivers events for every building, so those for other instances
            // are ignored.
            if (gebaeudeInstanceId != eventPayload.GebaeudeInstanceId)
            {
                return;
            }

            switch (eventPayload.Event)
            {
                // Only a finished charge timer rebuilds the view; other repository events pass
                // through unchanged.
                case LootboxRepositoryEvents.LootboxAufladungFinished:
                    UpdateController(true);
                    break;
            }
        }
    }
}

/*
 * Tracks lootbox buildings using three pieces of data: the per-instance lootbox state
 * (opening-condition count and cooldown start) in LootboxStates, one countdown timer per building
 * instance, and a temporary tally of charges added since the tally was last cleared. SetCache has
 * to run first. It cancels the old timers, resets the tally, normalizes cooldown timestamps and
 * hands each instance that is not under construction to AddLootbox, which starts its timer. When a
 * timer ends, a change event is published and the next timer is started. A claim is sent as a
 * ClaimLootboxCommand, and its callback updates the state, grants the content, restarts the timer
 * and notifies listeners. All fields are static, so every repository instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands.Lootbox;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features
{
    public class LootboxRepository : ILootboxRepository
    {
        /// <summary>
        /// Keyed by building instance id. A null value marks a timer that has fired and has not
        /// been replaced yet.
        /// </summary>
        private static readonly Dictionary<long, ICountdownCallback> LootboxTimers = new Dictionary<long, ICountdownCallback>();
        /// <summary>
        /// Assigned only by SetCache, and most members dereference it, so SetCache must run before
        /// they are used.
        /// </summary>
        private static LootboxStates lootboxStates;
        /// <summary>
        /// Charges counted through IncreaseOeffnungsBedingungen per instance, kept until a read
        /// with clearAufladungen sets them to 0. SetCache replaces it with an empty dictionary.
        /// </summary>
        private static Dictionary<long, int> oeffnungsBedinungenAnzahlTemporary;

        public LootboxRepository()
        {
        }

        /// <summary>
        /// Each old timer is cancelled before the state is replaced, so a timer from the previous
        /// state cannot fire against the new one. ToList copies the keys because removing entries
        /// while enumerating Keys directly would throw.
        /// </summary>
        public void SetCache(LootboxStates states)
        {
            foreach (long key in LootboxTimers.Keys.ToList())
            {
                if (LootboxTimers[key] != null)
                {
                    LootboxTimers[key].Cancel();
                }
                
                LootboxTimers.Remove(key);
            }
            
            oeffnungsBedinungenAnzahlTemporary = new Dictionary<long, int>();
            
            lootboxStates = states;

            foreach (var state in states.States)
            {
                // The cooldown start is converted by Normalize before AddLootbox computes any
                // remaining time from it.
                state.Value.CooldownStarted = IoC.Get<IBackendDeltaTimeRepository>().Normalize(state.Value.CooldownStarted);
                long gebaeudeInstanceId = state.Key;
                // Construction sites keep their state but get no timer here.
                if (IoC.Get<IGebaeudeRepository>().GetGebaeudeInstance(gebaeudeInstanceId).IsBaustelle)
                {
                    continue;
                }

                // AddLootbox creates a state only when GetState returns null; otherwise it only
                // starts the timer.
                AddLootbox(gebaeudeInstanceId);
            }
        }

        public bool IsClaimable(long gebaeudeInstanceId)
        {
            Lootbox lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            // The lootbox is null when the building is not of lootbox type or has no lootbox
            // reference; CanClaim receives it as it is, together with the current time from ITime.
            return lootboxStates.CanClaim(gebaeudeInstanceId, lootbox, IoC.Get<ITime>().GetNow());
        }

        /// <summary>
        /// A null content returns without granting or tracking anything.
        /// </summary>
        public void ProcessLootboxContent(LootboxContent content)
        {
            if (content == null)
            {
                return;
            }

            foreach (var item in content.Items)
            {
                IoC.Get<IInventarRepository>().Add(item.Key, item.Value);
            }

            foreach (var item in content.Currencies)
            {
                IoC.Get<IResourcesRepository>().Raise(item.Key, item.Value);
                // The balance is read after Raise, so the tracking properties carry the new total
                // plus the signed delta. For example, 100 raised by 50 records 150 and "+50".
                ITrackingProperties res = new ResourcesTrackingProperties(IoC.Get<IResourcesRepository>().Get(item.Key), "+" + item.Value, "Lootbox").Init();
                // Euro is tracked as a diamond source; every other currency type is tracked as a
                // coin source.
                TrackingEvents trackingEvent = item.Key == ResourceType.Euro ? TrackingEvents.DiamondSource : TrackingEvents.CoinSource;
                IoC.Get<IPublishSubscribe>().Publish(new AmplitudeEvent(trackingEvent, res));
            }

            //perform Tracking after inventarrepository is done
            IoC.Get<ICommandPipeline>().Add(new ActionCommand(() =>
            {
                // TrackClaim reads the static LootboxTrackingProperties values that ClaimedLootbox
                // sets before it calls this method.
                TrackClaim(content);
            }));
        }

        /// <summary>
        /// A state stamped with the current time is created, and LootboxAdded published, only when
        /// no state exists yet. The timer is restarted in every case, so calling this again for a
        /// known instance only resets its timer.
        /// </summary>
        public void AddLootbox(long gebaeudeInstanceId)
        {
            if (lootboxStates.GetState(gebaeudeInstanceId) == null)
            {
                Lootbox lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
                lootboxStates.AddLootboxState(gebaeudeInstanceId, lootbox, IoC.Get<ITime>().GetNow());
                OnLootboxRepositoryChanged(gebaeudeInstanceId, LootboxRepositoryEvents.LootboxAdded);
            }

            StartLootboxTimer(gebaeudeInstanceId);
        }

        /// <summary>
        /// If the lootbox is not claimable, nothing is queued and the callback never runs. Local
        /// state changes only later, in ClaimedLootbox, when the command delivers the content.
        /// </summary>
        public void Claim(long gebaeudeInstanceId, Action<LootboxContentWrapper> callback)
        {
            if (IsClaimable(gebaeudeInstanceId))
            {
                IoC.Get<ICommandPipeline>().Add(new ClaimLootboxCommand(gebaeudeInstanceId, content => ClaimedLootbox(content, gebaeudeInstanceId, callback)));
            }
        }

        /// <summary>
        /// Returns null when the instance has no state. Passing clearAufladungen true also resets
        /// the temporary tally to 0, so a second call reports 0.
        /// </summary>
        public LootboxStateWrapper GetLootboxStateWrapper(long gebaeudeInstanceId, bool clearAufladungen)
        {
            LootboxState lootboxState = lootboxStates.GetState(gebaeudeInstanceId);
            if (lootboxState == null)
            {
                return null;
            }

            var lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            // This is -1 when nothing has been tallied for this instance since SetCache.
            var temporaryOeffnungsBedingungen = GetTemporaryOeffnungsBedinungen(gebaeudeInstanceId, clearAufladungen);
            var oeffnungsbedinungenAnzahl = GetOeffnungsBedinungenAnzahl(gebaeudeInstanceId);

            var gebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);

            return new LootboxStateWrapper(lootboxState, lootbox, temporaryOeffnungsBedingungen, oeffnungsbedinungenAnzahl, gebaeudeWrapper);
        }

        public LootboxStateWrapper GetLootboxStateWrapper(LootboxBedingung lootboxBedingung)
        {
            // GetSerieGebaeudeInstanceId gives -1 when no instance matches the condition; that
            // case returns null.
            long gebaeudeInstanceId = IoC.Get<IGebaeudeRepository>().GetSerieGebaeudeInstanceId(lootboxBedingung);

            if (gebaeudeInstanceId == -1)
            {
                return null;
            }

            return GetLootboxStateWrapper(gebaeudeInstanceId, false);
        }

        /// <summary>
        /// Resolves the instance's unique id and requires the Lootbox building type. It then loads
        /// the LootboxGebaeude and resolves the lootbox from its first LootboxRef; an empty list or
        /// an empty first reference gives null.
        /// </summary>
        public Lootbox GetLootboxByGebaeudeInstance(long gebaeudeInstance)
        {
            string uniqueId = IoC.Get<IGebaeudeRepository>().GetGebaeudeUniqueId(gebaeudeInstance);

            if (GebaeudeHelper.GetType(uniqueId) != GebaeudeTyp.Lootbox)
            {
                return null;
            }

            LootboxGebaeude lootboxGebaeude = IoC.Get<IDataPackageRepository>().GetLootboxGebaeude(GebaeudeHelper.GetId(uniqueId));
            string lootboxRef = lootboxGebaeude.LootboxRef.FirstOrDefault();

            if (string.IsNullOrEmpty(lootboxRef))
            {
                return null;
            }

            return IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxGebaeude.LootboxRef.First());
        }

        public void IncreaseOeffnungsBedingungen(LootboxBedingung lootboxBedingung, int amount)
        {
            long gebaeudeInstanceId = IoC.Get<IGebaeudeRepository>().GetSerieGebaeudeInstanceId(lootboxBedingung);

            if (gebaeudeInstanceId == -1)
            {
                return;
            }

            IncreaseOeffnungsBedingungen(gebaeudeInstanceId, amount);
        }

        /// <summary>
        /// Ignored when the instance has no state, is not a lootbox, or is on cooldown at the
        /// current time.
        /// </summary>
        public void IncreaseOeffnungsBedingungen(long gebaeudeInstanceId, int amount)
        {
            LootboxState lootboxState = lootboxStates.GetState(gebaeudeInstanceId);

            if (lootboxState == null)
            {
                return;
            }

            Lootbox lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            if (lootbox == null || (lootboxState.IsOnCooldown(lootbox, IoC.Get<ITime>().GetNow())))
            {
                return;
            }

            int prevAufladungen = lootboxState.OeffnungsBedingungAnzahl;

            lootboxStates.IncreaseOeffnungsBedinungen(gebaeudeInstanceId, lootbox, amount);

            // The increase actually applied is measured from the count before and after, not taken
            // from amount. For example, a count of 3 before and 5 after adds 2 to the tally.
            int augeladen = lootboxState.OeffnungsBedingungAnzahl - prevAufladungen;
            int current = 0;
            if (oeffnungsBedinungenAnzahlTemporary.ContainsKey(gebaeudeInstanceId))
            {
                current = oeffnungsBedinungenAnzahlTemporary[gebaeudeInstanceId];
            }

            oeffnungsBedinungenAnzahlTemporary[gebaeudeInstanceId] = augeladen + current;
            OnLootboxRepositoryChanged(gebaeudeInstanceId, LootboxRepositoryEvents.IncreaseOeffnungsBedingungen);
        }

        /// <summary>
        /// Returns -1 when nothing has been tallied since SetCache. Clearing sets the value to 0
        /// but keeps the key, so later reads return 0 rather than -1.
        /// </summary>
        public int GetTemporaryOeffnungsBedinungen(long gebaeudeInstanceId, bool clearAufladungen)
        {
            if (!oeffnungsBedinungenAnzahlTemporary.ContainsKey(gebaeudeInstanceId))
            {
                return -1;
            }

            int temporaryOeffnungsbedingungen = oeffnungsBedinungenAnzahlTemporary[gebaeudeInstanceId];

            if (clearAufladungen)
            {
                oeffnungsBedinungenAnzahlTemporary[gebaeudeInstanceId] = 0;
            }

            return temporaryOeffnungsbedingungen;
        }

        public int GetOeffnungsBedinungenAnzahl(long gebaeudeInstanceId)
        {
            // Expects an existing state; GetLootboxStateWrapper calls this only after its own null
            // check.
            return lootboxStates.GetState(gebaeudeInstanceId).OeffnungsBedingungAnzahl;
        }

        /// <summary>
        /// Unlike the id overload, an unmatched condition returns 0 here, not -1.
        /// </summary>
        public int GetTemporaryOeffnungsBindungen(LootboxBedingung lootboxBedingung, bool clearAufladungen)
        {
            long gebaeudeInstanceId = IoC.Get<IGebaeudeRepository>().GetSerieGebaeudeInstanceId(lootboxBedingung);

            if (gebaeudeInstanceId == -1)
            {
                return 0;
            }

            return GetTemporaryOeffnungsBedinungen(gebaeudeInstanceId, clearAufladungen);
        }

        /// <summary>
        /// Instances of the lootbox type that have no lootbox state are skipped. The temporary
        /// tally is read without clearing it.
        /// </summary>
        public Dictionary<long, LootboxGebaeudeStatesModel> GetLootboxGebaeudeStates()
        {
            List<GebaeudeWrapper> lootboxInstances = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp.Lootbox);
            Dictionary<long, LootboxGebaeudeStatesModel> lootboxGebaeudeStates = new Dictionary<long, LootboxGebaeudeStatesModel>();


            foreach (GebaeudeWrapper wrapper in lootboxInstances)
            {
                LootboxStateWrapper lootboxStateWrapper = GetLootboxStateWrapper(wrapper.GebaeudeInstanceId, false);

                if (lootboxStateWrapper == null)
                {
                    continue;
                }

                lootboxGebaeudeStates.Add(wrapper.GebaeudeInstanceId,
                    new LootboxGebaeudeStatesModel()
                    {
                        GebaeudeInstanceId = wrapper.GebaeudeInstanceId,
                        State = ToLootboxGebaeudeState(lootboxStateWrapper, wrapper),
                        UniqueId = wrapper.UniqueId 
                    });
            }

            return lootboxGebaeudeStates;
        }

        /// <summary>
        /// Publishes AllLootboxesCollectedInOneGo only when the condition is Spiele, the wrapper
        /// reports zero Aufladungen, and the caller says all lootboxes were available. The state
        /// and the lootbox are dereferenced, so both must exist.
        /// </summary>
        public void CheckIfAllLootboxesAreCollectedInOneGo(long gebaeudeInstanceId, bool alleLootboxenWarenVerfuegbar)
        {
            LootboxStateWrapper lootboxState = GetLootboxStateWrapper(gebaeudeInstanceId, false);
            GebaeudeWrapper gebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
            Lootbox lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);

            if (lootbox.OeffnungsBedingung == LootboxBedingung.Spiele && lootboxState.GetAufladungen() == 0)
            {
                if (alleLootboxenWarenVerfuegbar)
                {
                    LootboxRepositoryEventPayload eventPayload = new LootboxRepositoryEventPayload();
                    eventPayload.Event = LootboxRepositoryEvents.AllLootboxesCollectedInOneGo;
                    eventPayload.GebaeudeInstanceId = gebaeudeInstanceId;
                    IoC.Get<IPublishSubscribe>().Publish(eventPayload);
                }
            }
        }

        /// <summary>
        /// Each change publishes two messages: the payload for repository listeners, then
        /// HoverStateEvent.UpdateLootboxStates.
        /// </summary>
        private void OnLootboxRepositoryChanged(long gebaeudeInstanceId, LootboxRepositoryEvents lootboxRepositoryEvents)
        {
            LootboxRepositoryEventPayload eventPayload = new LootboxRepositoryEventPayload();
            eventPayload.Event = lootboxRepositoryEvents;
            eventPayload.GebaeudeInstanceId = gebaeudeInstanceId;
            IoC.Get<IPublishSubscribe>().Publish(eventPayload);
            IoC.Get<IPublishSubscribe>().Publish(HoverStateEvent.UpdateLootboxStates);
        }

        /// <summary>
        /// The entry is set to null before the restart, so StartLootboxTimer does not cancel the
        /// timer that has just fired. The restart schedules the next charge if any time remains.
        /// </summary>
        private void LootboxTimerOnEnded(long gebaeudeInstanceId)
        {
            var lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            Debug.Log("Gebauede Lootbox " + gebaeudeInstanceId + " added aufladung: " + lootboxStates.GetState(gebaeudeInstanceId).GetAufladungen(lootbox, IoC.Get<ITime>().GetNow()));
            OnLootboxRepositoryChanged(gebaeudeInstanceId, LootboxRepositoryEvents.LootboxAufladungFinished);
            LootboxTimers[gebaeudeInstanceId] = null;
            StartLootboxTimer(gebaeudeInstanceId);
        }

        /// <summary>
        /// Any running timer for the instance is cancelled first, which keeps at most one timer
        /// live per instance. No timer starts when the instance has no state or its time to the
        /// next charge is zero.
        /// </summary>
        private void StartLootboxTimer(long gebaeudeInstanceId)
        {
            if (LootboxTimers.ContainsKey(gebaeudeInstanceId) && LootboxTimers[gebaeudeInstanceId] != null)
            {
                LootboxTimers[gebaeudeInstanceId].Cancel();
            }

            LootboxStateWrapper lootboxState = GetLootboxStateWrapper(gebaeudeInstanceId, false);

            if (lootboxState == null)
            {
                return;
            }

            if (lootboxState.GetTimeToNextAufladung() == TimeSpan.Zero)
            {
                return;
            }

            TimeSpan remainingTime = lootboxState.GetTimeToNextAufladung();

            Debug.Log(gebaeudeInstanceId + " START TIMER" + " with remainingTime: " + remainingTime + " Lootboxbedinung: " + lootboxState.LootboxBedingung);

            // Each start takes an ICountdownCallback from IoC. The callback captures the instance
            // id so that the end handler knows which lootbox finished.
            ICountdownCallback timer = IoC.Get<ICountdownCallback>();

            timer.Start(remainingTime.TotalSeconds, () => LootboxTimerOnEnded(gebaeudeInstanceId));

            if (!LootboxTimers.ContainsKey(gebaeudeInstanceId))
            {
                LootboxTimers.Add(gebaeudeInstanceId, timer);
            }
            else
            {
                LootboxTimers[gebaeudeInstanceId] = timer;
            }
        }

        /// <summary>
        /// The order matters. The claim is recorded first, so the restarted timer and the published
        /// state reflect it. The static tracking properties are set before ProcessLootboxContent
        /// queues TrackClaim, which reads them.
        /// </summary>
        private void ClaimedLootbox(LootboxContent content, long gebaeudeInstanceId, Action<LootboxContentWrapper> callback)
        {
            var lootbox = GetLootboxByGebaeudeInstance(gebaeudeInstanceId);
            lootboxStates.Claim(gebaeudeInstanceId, lootbox, IoC.Get<ITime>().GetNow());

            LootboxTrackingProperties.Lootbox = lootbox;
            LootboxTrackingProperties.BuildingLevel = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstance(gebaeudeInstanceId).GebaeudeStufe;
            ProcessLootboxContent(content);

            StartLootboxTimer(gebaeudeInstanceId);
            LootboxContentWrapper wrapper = LootboxContentWrapper.CreateInstance(new LootboxContentBuilder { Lootbox = lootbox, LootboxContent = content });
            // The caller's callback runs before LootboxClaimed is published.
            callback(wrapper);
            OnLootboxRepositoryChanged(gebaeudeInstanceId, LootboxRepositoryEvents.LootboxClaimed);
        }

        private void TrackClaim(LootboxContent content)
        {
            try
            {
                // DontTrackAnything suppresses exactly one claim, because it is reset to false
                // when seen. Exceptions are logged, so a tracking failure does not escape the
                // pipeline command.
                if (LootboxTrackingProperties.DontTrackAnything)
                {
                    LootboxTrackingProperties.DontTrackAnything = false;
                    return;
                }
                ITrackingProperties properties = new LootboxTrackingProperties(content).Init();
                IoC.Get<IPublishSubscribe>().Publish(new AmplitudeEvent(TrackingEvents.LootboxOpened, properties));
            }
            catch (Exception e)
            {
                Debug.LogError("LootboxRepository could not track Lootbox claiming because of " + e.Message);
            }
        }

        /// <summary>
        /// Lootbox (this repository) state is holding the following fleet informations:
        /// Lootbox open Bedinung : <see cref="LootboxRepository.GetLootboxStateWrapper(long, bool)"/>.<see cref="LootboxState.OeffnungsBedingungAnzahl"/>
        /// Lootbox cooldown timers <see cref="LootboxRepository.GetLootboxStateWrapper(long, bool)"/>.<see cref="LootboxState.CooldownStarted"/>
        /// GebaeudeState (other repository) state is holding the following fleet informations:
        /// Gebaeude state: <see cref="Gebaeude.GebaeudeState"/>
        /// </summary>
        private LootboxgebaeudeState ToLootboxGebaeudeState(LootboxStateWrapper wrapper, GebaeudeWrapper gebaeudeWrapper)
        {
            // Cooldown is tested first, so a lootbox on cooldown stays Idle even when
            // CanClaimLootbox or HasFilledAllAufladungen would otherwise make it Claimable.
            LootboxgebaeudeState state = LootboxgebaeudeState.Idle;
            
            if (wrapper.IsOnCooldown())
            {
                state = LootboxgebaeudeState.Idle;
            }
            else if (wrapper.CanClaimLootbox())
            {
                state = LootboxgebaeudeState.Claimable;
            }
            else if (wrapper.HasFilledAllAufladungen)
            {
                state = LootboxgebaeudeState.Claimable;
            }
            
            // Only Builded adds the GebaeudeUnlocked bit, by bitwise OR; for example, a built and
            // claimable box becomes Claimable | GebaeudeUnlocked. The other cases, and any
            // unlisted value, leave the state unchanged.
            switch (gebaeudeWrapper.GeneralGebaeudeState)
            {
                case GeneralGebaeudeState.Builded:
                    state = state | LootboxgebaeudeState.GebaeudeUnlocked;
                    break;
                case GeneralGebaeudeState.Upgradable:
                    break;
                case GeneralGebaeudeState.OnBuilding:
                    break;
                case GeneralGebaeudeState.Renovierbar:
                    break;
            }
            
            return state;
        }
    }
}

/*
 * Keeps the player's current and previous liga in static caches and keeps them up to date with
 * timers. GetLiga decides whether a new request is needed and sends a GetLigaCommand through the
 * command pipeline. Its callback chooses which ligas to keep and passes them through the private
 * SetCache, which reads the own team's level, into the public SetCache. The public SetCache
 * normalizes the start time and arms one of three timer kinds: a polling timer that calls GetLiga
 * again, a countdown to the liga's end, or one countdown per matchday that calls GetSpieltage.
 * GetSpieltage merges freshly loaded matchdays into the cached liga. Both caches and all timers
 * are static, so every instance, subclasses included, works on the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories
{
    public class LigaRepository : ILigaRepository
    {
        /// <summary>
        /// Static and public, so a subclass writing CacheCurrentLiga replaces the liga that every
        /// other instance reads.
        /// </summary>
        public static Cache<Liga> CacheCurrentLiga = new Cache<Liga>();
        public static Cache<Liga> CachePreviousLiga = new Cache<Liga>();
        /// <summary>
        /// Each of these timers is cancelled before it is started again, so at most one request
        /// timer and one end countdown are pending at a time.
        /// </summary>
        private static readonly ICountdownCallback LigaCountdown = new CountdownCallback();
        private static readonly ICountdownCallback LigaRequestTimer = new CountdownCallback();
        private static readonly List<ICountdownCallback> SpieltageCountdowns = new List<ICountdownCallback>();

        /// <summary>
        /// Starting at MinValue makes the first interval check pass at once, because MinValue plus
        /// the update interval is long past.
        /// </summary>
        private static DateTime lastUpdateTime = DateTime.MinValue;

        /// <summary>
        /// Written by the public SetCache, even on its early return, and copied into every wrapper
        /// as CurrentLigaLevel.
        /// </summary>
        private static int ligaLevel = 0;

        /// <summary>
        /// Fetched from the data package repository on each access, not stored.
        /// </summary>
        protected LigaKonfiguration LigaKonfiguration => IoC
            .Get<IDataPackageRepository>()
            .GetLigaKonfiguration();

        /// <summary>
        /// Needs a cached current liga, because Data is dereferenced without a check. The matchday
        /// is found by its Tag, not by list position, and the game by its Id; if either is missing,
        /// nothing changes.
        /// </summary>
        public void SetLigaSpielErgebnis(int spieltag, Guid id, List<Tor> heimtore, List<Tor> auswaertstore)
        {
            var liga = CacheCurrentLiga.Data.Spieltage.FirstOrDefault(x => x.Tag == spieltag);
            if (liga != null)
            {
                var spiel = liga.Spiele.FirstOrDefault(x => x.Id == id);
                if (spiel != null)
                {
                    // Away goals are passed first, matching the order GetNewLigaSpiel uses.
                    spiel.SetErgebnis(auswaertstore, heimtore);
                }
            }
        }

        public virtual void SetCache(Liga currentLiga, Liga previousLiga, int ligaLvl)
        {
            ligaLevel = ligaLvl;
            // With no current liga, polling starts only once the liga is unlocked; otherwise the
            // repository waits for a club level event. The subscription key is the runtime type
            // name, so HandleClublevelUp removes only the subscription made under that same name.
            if (currentLiga == null)
            {
                if (IsLigaFreigeschaltet())
                {
                    StartLigaRequestTimer();
                }
                else
                {
                    IoC.Get<IPublishSubscribe>()
                        .Subscribe<ClublevelRepositoryEvents>(GetType().Name,
                            HandleClublevelUp);
                }

                return;
            }

            CacheCurrentLiga.Data = currentLiga;
            // The start time must be normalized before any wrapper is built, because the started
            // and ended checks below use it.
            FixDeltaTime(CacheCurrentLiga.Data);

            var currentLigaWrapper = GetLigaWrapper(true);
            // With too few participants the repository keeps polling, and the previous liga passed
            // in is not stored.
            if (!currentLigaWrapper.HasLigaEnoughParticipants)
            {
                StartLigaRequestTimer();
                return;
            }

            // A null previous liga keeps whatever previous liga is already cached.
            if (previousLiga != null)
            {
                CachePreviousLiga.Data = previousLiga;
                FixDeltaTime(CachePreviousLiga.Data);
            }

            // A fresh wrapper is built here so that it sees the previous liga just stored.
            var currentLiga2 = GetLigaWrapper(true);
            if (currentLiga2.HasLigaEnded)
            {
                // An ended liga clears the pending reward and polls for the next liga.
                IoC.Get<ILigaBelohnungRepository>().ResetBelohnung();
                StartLigaRequestTimer();
            }
            else if (currentLiga2.HasLigaStarted)
            {
                // A running liga arms one countdown to its end and the matchday countdowns, with
                // no polling timer.
                StartLigaTimer(currentLiga2);
                StartSpieltagTimers(currentLiga2.Entity.Spieltage);
            }
            else if (!currentLiga2.HasLigaStarted)
            {
                StartLigaRequestTimer();
            }
        }

        /// <summary>
        /// Returns the current liga once it has started, and the previous one before that, so the
        /// table shows the last liga until the new one begins.
        /// </summary>
        public LigaWrapper GetLigaWrapper()
        {
            var currentLiga = GetLigaWrapper(true);
            return currentLiga.HasLigaStarted
                ? currentLiga
                : GetLigaWrapper(false);
        }

        public List<LigaTabelleEntryWrapper> GetWrappedLigaTabelle()
        {
            // A single builder is reused; each iteration overwrites every field it sets before
            // CreateInstance.
            var wrappedLigaTabelle = new List<LigaTabelleEntryWrapper>();
            var builder = new LigaTabelleEntryWrapperBuilder();
            var ligaWrapper = GetLigaWrapper();
            var datapackageRepository = IoC.Get<IDataPackageRepository>();
            foreach (var ligaTabelleEntry in ligaWrapper.Entity.GetLigaTabelle())
            {
                // The wrapper gives the team's level key and the data package turns it into a club
                // level object.
                builder.Clublevel =
                    datapackageRepository.GetClublevel(ligaWrapper.GetClublevel(ligaTabelleEntry.TeamId));
                builder.Clubname = ligaWrapper.GetTeamName(ligaTabelleEntry.TeamId);
                builder.Entity = ligaTabelleEntry;
                wrappedLigaTabelle.Add(LigaTabelleEntryWrapper.CreateInstance(builder));
            }

            return wrappedLigaTabelle;
        }

        public bool IsLigaFreigeschaltet()
        {
            var liga = IoC.Get<IDataPackageRepository>().GetLigaKonfiguration();
            var ownClub = IoC.Get<IClublevelRepository>().Get();
            // Unlocked when the own level reaches the threshold; with LigaFreischaltungClublevel
            // 5, a club at level 5 is already unlocked.
            return liga.LigaFreischaltungClublevel <= ownClub;
        }

        public virtual void GetLiga()
        {
            // Because of short-circuiting, CanUpdateLiga, which resets lastUpdateTime, runs only
            // when a liga is cached. A null cache therefore requests without using up the
            // interval.
            var needNewLiga = CacheCurrentLiga.Data == null || CanUpdateLiga() ||
                              GetLigaWrapper(true).HasLigaEnded;

            if (needNewLiga)
            {
                // Guid.Empty is sent when no liga is cached or it has too few participants, and
                // the callback then takes the ligas returned by the server.
                var currentLigaId = Guid.Empty;
                if (CacheCurrentLiga.Data != null)
                {
                    var currentLigaWrapper = GetLigaWrapper(true);
                    if (currentLigaWrapper.HasLigaEnoughParticipants)
                    {
                        currentLigaId = CacheCurrentLiga.Data.Id;
                    }
                }

                if (currentLigaId != Guid.Empty)
                {
                    // A known liga also gets its matchdays refreshed, independently of the liga
                    // request.
                    GetSpieltage();
                }

                IoC.Get<ICommandPipeline>()
                    .Add(new GetLigaCommand(currentLigaId,
                        ligaUpdate =>
                        {
                            if (ligaUpdate.NoLigaExists)
                            {
                                StartLigaRequestTimer();
                                return;
                            }

                            // A previous-liga answer whose current liga has no teams keeps both
                            // cached ligas and only re-applies them.
                            if (ligaUpdate.IsPrevious && ligaUpdate.CurrentLiga.Teams.Count == 0)
                            {
                                SetCache(CacheCurrentLiga.Data, CachePreviousLiga.Data);
                            }
                            else if (currentLigaId == Guid.Empty || ligaUpdate.IsOutdated)
                            {
                                SetCache(ligaUpdate.CurrentLiga, ligaUpdate.PreviousLiga);
                            }
                            else if (ligaUpdate.IsCurrent)
                            {
                                SetCache(CacheCurrentLiga.Data, CachePreviousLiga.Data);
                            }
                            else if (ligaUpdate.IsPrevious)
                            {
                                SetCache(ligaUpdate.CurrentLiga, CacheCurrentLiga.Data);
                            }

                            // Rewards are handled and LigaIsUpdated is published in every
                            // non-empty case, even when the private SetCache returned without
                            // caching.
                            HandleLigaBelohnung(ligaUpdate);

                            IoC.Get<IPublishSubscribe>()
                                .Publish(LigaRepositoryEvents.LigaIsUpdated);
                        }));
            }
        }

        public bool IsCurrentUserInLiga(LigaWrapper liga)
        {
            var teamEntity = liga.GetLigaTeamBy(liga.OwnTeamId);
            return teamEntity != null;
        }

        /// <summary>
        /// All matchday countdowns are cancelled first. If every matchday is already evaluated, the
        /// method returns and none are re-armed.
        /// </summary>
        protected virtual void GetSpieltage()
        {
            SpieltageCountdowns.ForEach(x => x.Cancel());
            SpieltageCountdowns.Clear();
            Debug.Log("GetAktuellerSpieltage der nicht ausgewertet ist " +
                      CacheCurrentLiga.Data.Spieltage.FindIndex(x => !x.IsAusgewertet));
            var request = new GetLigaspieltageRequest();
            var nextSpieltag = CacheCurrentLiga.Data.Spieltage.FirstOrDefault(x => !x.IsAusgewertet);
            if (nextSpieltag == null)
            {
                return;
            }

            // The request asks for the first unevaluated matchday of the cached liga.
            request.Spieltag = nextSpieltag.Tag;
            request.LigaId = CacheCurrentLiga.Data.Id;

            IoC.Get<ICommandPipeline>()
                .Add(new GetLigaSpieltageCommand(request, spieltage =>
                {
                    Debug.Log("GetLigaSpieltageCommand result: " + spieltage.Count);
                    var hasUpdatedSpieltage = UpdateLigaSpieltage(request.LigaId, spieltage);
                    // The cached liga can change while the request is pending, so timers restart
                    // only if it is still the requested one and has not ended.
                    if (CacheCurrentLiga.Data.Id == request.LigaId && !GetLigaWrapper(true).HasLigaEnded)
                    {
                        StartSpieltagTimers(spieltage);
                    }

                    if (hasUpdatedSpieltage)
                    {
                        IoC.Get<IPublishSubscribe>()
                            .Publish(LigaRepositoryEvents.SpieltageUpdated);
                    }
                }));
        }

        /// <summary>
        /// Replaces cached matchdays whose Tag appears in the update and leaves the others as they
        /// are. With cached tags 0 to 5 and an update holding 2 and 3, only those two entries
        /// change, and tags not in the cache are ignored. It returns true whenever the update is
        /// non-empty and the liga is cached, even if nothing matched.
        /// </summary>
        private static bool UpdateLigaSpieltage(Guid updatedLigaId, List<LigaSpieltag> updatedSpieltage)
        {
            if (updatedSpieltage.Count <= 0)
            {
                return false;
            }

            Liga oldLiga = null;
            if (CacheCurrentLiga.Data.Id == updatedLigaId)
            {
                oldLiga = CacheCurrentLiga.Data;
            }
            else if (CachePreviousLiga.Data != null && CachePreviousLiga.Data.Id == updatedLigaId)
            {
                oldLiga = CachePreviousLiga.Data;
            }

            if (oldLiga == null)
            {
                return false;
            }

            for (var i = 0; i < oldLiga.Spieltage.Count; i++)
            {
                var updatedSpieltag = oldLiga.Spieltage[i];
                var liga = updatedSpieltage.FirstOrDefault(x => x.Tag == updatedSpieltag.Tag);
                if (liga != null)
                {
                    oldLiga.Spieltage[i] = liga;
                }
            }

            return true;
        }

        private static void FixDeltaTime(Liga liga)
        {
            // Only a liga with an Id and a set start time is normalized; others keep their
            // LigaStart unchanged.
            if (liga.Id != Guid.Empty && liga.LigaStart != DateTime.MinValue)
            {
                liga.LigaStart = IoC.Get<IBackendDeltaTimeRepository>().Normalize(liga.LigaStart);
            }
        }

        private void HandleLigaBelohnung(LigaUpdate ligaUpdate)
        {
            // Rewards are handled only while the current liga is still running and a previous liga
            // exists.
            if (!GetLigaWrapper(true).HasLigaEnded && CachePreviousLiga.Data != null)
            {
                var belohnung = IoC.Get<ILigaBelohnungRepository>();
                // Inventory and resources are refreshed for an outdated answer, or for a previous
                // answer while a reward is pending.
                if (ligaUpdate.IsOutdated ||
                    (ligaUpdate.IsPrevious && belohnung.HasBelohnung()))
                {
                    IoC.Get<IInventarRepository>().Refresh();
                    IoC.Get<IResourcesRepository>().Refresh();
                }

                // The reward cache is always filled from the previous liga.
                belohnung.UpdateCache(GetLigaWrapper(false));
            }
        }

        private void HandleClublevelUp(ClublevelRepositoryEvents clublevelRepositoryEvents)
        {
            // Other events, or a level still below the threshold, leave the subscription in place.
            if (clublevelRepositoryEvents == ClublevelRepositoryEvents.ClublevelChanged && IsLigaFreigeschaltet())
            {
                IoC.Get<IPublishSubscribe>()
                    .Unsubscribe<ClublevelRepositoryEvents>(GetType().Name);
                StartLigaRequestTimer();
            }
        }

        /// <summary>
        /// A new wrapper is built on every call from the caches and repositories as they are at
        /// that moment.
        /// </summary>
        private LigaWrapper GetLigaWrapper(bool isCurrent)
        {
            var builder = new LigaWrapperBuilder();
            builder.Entity = isCurrent ? CacheCurrentLiga.Data : CachePreviousLiga.Data;
            builder.Konfiguration = IoC.Get<IDataPackageRepository>().GetLigaKonfiguration();
            builder.OwnTeamId = IoC.Get<IUserIdRepository>().GetId();
            builder.IsFreigeschaltet = IsLigaFreigeschaltet();
            builder.CurrentLigaLevel = ligaLevel;

            return LigaWrapper.CreateInstance(builder);
        }

        /// <summary>
        /// A true result also resets lastUpdateTime, so calling this check uses up the interval.
        /// </summary>
        private bool CanUpdateLiga()
        {
            var canUpdate = HasEnoughTimeElapsedSinceLastLigaUpdate();
            if (canUpdate)
            {
                lastUpdateTime = DateTime.Now;
            }

            return canUpdate;
        }

        private bool HasEnoughTimeElapsedSinceLastLigaUpdate()
        {
            // With ClientUpdateLiga at 60 seconds and the last update at 12:00:00, this is true
            // from 12:01:00.
            return DateTime.Now >= lastUpdateTime.Add(LigaKonfiguration.ClientUpdateLiga.ToTimeSpan());
        }

        /// <summary>
        /// The liga level comes from the own team's entry; if the user is not among the teams,
        /// nothing is cached and no timer starts.
        /// </summary>
        private void SetCache(Liga currentLiga, Liga previousLiga)
        {
            var ownUserId = IoC.Get<IUserIdRepository>().GetId();
            var teamEntity = currentLiga.Teams.FirstOrDefault(x => x.TeamId == ownUserId);
            if (teamEntity == null)
            {
                return;
            }

            SetCache(currentLiga, previousLiga, teamEntity.LigaLevel);
        }

        private void StartLigaRequestTimer()
        {
            LigaRequestTimer.Cancel();
            // After one update interval GetLiga runs again and decides itself whether to send a
            // request.
            LigaRequestTimer.Start(LigaKonfiguration.ClientUpdateLiga.ToTimeSpan().TotalSeconds, GetLiga);
        }

        private void StartLigaTimer(LigaWrapper liga)
        {
            LigaCountdown.Cancel();
            var timeRemaining = liga.GetRemainingLigaTime();
            // Adding 100 ms makes GetLiga run just after the computed end rather than exactly on
            // it; 3600 s remaining gives 3600.1 s.
            LigaCountdown.Start(timeRemaining.TotalSeconds + TimeSpan.FromMilliseconds(100).TotalSeconds, GetLiga);
        }

        private void StartSpieltagTimers(List<LigaSpieltag> updatedSpieltage)
        {
            SpieltageCountdowns.ForEach(x => x.Cancel());
            SpieltageCountdowns.Clear();
            // The matchdays walked here come from the public wrapper, which is the current liga
            // once it has started and the previous one before that.
            var wrapperCurrent = GetLigaWrapper();

            for (var i = 0; i < wrapperCurrent.Entity.Spieltage.Count; i++)
            {
                var spieltag = wrapperCurrent.Entity.Spieltage[i];
                // The entry from the update replaces the cached one, so the evaluated check below
                // uses the newer state.
                spieltag = updatedSpieltage.FirstOrDefault(x => x.Tag == spieltag.Tag);
                if (spieltag == null)
                {
                    continue;
                }

                if (spieltag.IsAusgewertet)
                {
                    continue;
                }

                var timeUntilVorbereitung =
                    wrapperCurrent.GetRemainingTimeForVorbereitung(spieltag.Tag).TotalSeconds;
                var timeUntilSpieltag = wrapperCurrent.GetRemainingSpielTime(spieltag.Tag).TotalSeconds;

                // The timer waits for the preparation phase if it lies ahead, otherwise for the
                // game itself. Preparation in 120 s gives 120; preparation 10 s past with the game
                // in 50 s gives 50; both past arm no timer.
                var result = timeUntilVorbereitung > 0
                    ? timeUntilVorbereitung
                    : timeUntilSpieltag;

                if (result <= 0)
                {
                    continue;
                }

                var countdown = new CountdownCallback();
                // Each timer calls GetSpieltage, which cancels all of these countdowns and loads
                // the matchdays again.
                countdown.Start(result, GetSpieltage);
                SpieltageCountdowns.Add(countdown);
            }
        }
    }
}

/*
 * Keeps a local list of players who are in running trainings but not known to the main player
 * repository. When a trainings cache arrives, every player id in every running training is
 * checked. Ids the player repository cannot return are collected and fetched in one call. That
 * call runs as a job on the login queue, and the results are appended to the list. EnsurePlayer
 * then looks players up in that list. The trainings cache itself is never stored here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Team
{
    public class KarriereEndeRepository : IKarriereEndeRepository
    {
        /// <summary>
        /// The list only grows, through AddRange. Nothing removes entries or checks for duplicates,
        /// so a player fetched twice appears twice and EnsurePlayer returns the first match.
        /// </summary>
        private readonly List<FussballspielerCandidate> karriereEndePlayers;

        public KarriereEndeRepository()
        {
            karriereEndePlayers = new List<FussballspielerCandidate>();
        }

        private IFussballspielerRepository FussballspielerRepository
        {
            get { return IoC.Get<IFussballspielerRepository>(); }
        }

        public void SetCache(Dictionary<long, TrainingsablaufGebaeude> newCache)
        {
            EnsureAllTrainings(newCache);
        }

        public FussballspielerCandidate EnsurePlayer(Guid playerId)
        {
            // Returns null when no candidate with this id has been stored yet, for example while
            // the queued fetch is still running.
            return karriereEndePlayers.FirstOrDefault(m => m.Id == playerId);
        }

        public void StoreKarriereEndePlayerLocally(List<FussballspielerCandidate> spieler)
        {
            karriereEndePlayers.AddRange(spieler);
        }

        private void EnsureAllTrainings(Dictionary<long, TrainingsablaufGebaeude> trainingsCache)
        {
            var missingPlayer = new List<Guid>();
            // Example: two buildings whose trainings hold players {A, B} and {B, C}, with only A
            // known. This yields the missing list [B, B, C], because ids are not de-duplicated
            // across trainings.
            foreach (var buildingCache in trainingsCache)
            {
                foreach (var traingsablauf in buildingCache.Value.RunningTrainings)
                {
                    // Slots in RunningTrainings may hold null and are skipped.
                    if (traingsablauf.Value == null)
                        continue;
                    var playerInTraining = traingsablauf.Value.Fussballspieler;
                    missingPlayer.AddRange(GetMissingPlayers(playerInTraining));
                }
            }
            if (missingPlayer.Count == 0)
            {
                // No queue job is created when every player is already known.
                return;
            }
            IoC.Get<ILoginQueueManager>().Enqueue(dequeue =>
            {
                FussballspielerRepository.GetFussballspielerKarriereEnde(missingPlayer, spieler =>
                    {
                        karriereEndePlayers.AddRange(spieler);
                        // The queue slot is released only after the fetched players are stored.
                        // Later queued jobs therefore run after this list is filled.
                        dequeue();
                    });
            });
        }

        private List<Guid> GetMissingPlayers(List<Guid> playerInTraining)
        {
            var missingPlayer = new List<Guid>();
            for (int i = 0; i < playerInTraining.Count; i++)
            {
                var playerId = playerInTraining[i];
                // A player counts as known when the player repository's Get returns a non-null
                // entry for the id.
                var isKnow = FussballspielerRepository.Get(playerId) != null;
                if (! isKnow)
                {
                    missingPlayer.Add(playerId);
                }
            }
            return missingPlayer;
        }
    }
}

/*
 * Contract that caches a long-keyed TrainingsablaufGebaeude map, returns a
 * FussballspielerCandidate for a Guid and stores candidate lists locally.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IKarriereEndeRepository
    {
        void SetCache(Dictionary<long, TrainingsablaufGebaeude> newCache);

        FussballspielerCandidate EnsurePlayer(Guid playerId);

        void StoreKarriereEndePlayerLocally(List<FussballspielerCandidate> spieler);
    }
}

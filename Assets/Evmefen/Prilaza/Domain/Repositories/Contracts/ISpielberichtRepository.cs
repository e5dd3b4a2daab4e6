/*
 * Contract that stores one forced Spielbericht Guid and starts a match or fetches a report by Guid
 * through callbacks. Only the latest report is returned directly.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpielberichtRepository
    {
        void SetForceSpielbericht(Guid setForcedSpielberichtId);

        Guid GetForcedSpielbericht();

        void StartMatch(Action<SpielberichtWrapper> callback);

        void Get(Guid spielberichtId, Action<SpielberichtWrapper> callback);

        SpielberichtWrapper GetLatestSpielbericht();
    }
}

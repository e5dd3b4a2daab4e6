/*
 * Contract seeded from TransfermarktAngebote with a completion callback. It exposes offer wrappers
 * and sell offers, buys and sells a FussballspielerCandidate with a finished callback, and checks
 * Kaderlimit per Fussballspielerposition.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.Transfermarkt;
using Evmefen.Prilaza.Domain.Entities.Transfermarkt;
using Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ITransfermarktRepository
    {
        void SetCache(TransfermarktAngebote angebote, Action callback);

        TransfermarktAngeboteWrapper GetAngeboteWrapper();

        TransfermarktVerkaufenAngebote GetVerkaufenAngebote();

        void VerkaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback);

        void KaufeSpieler(FussballspielerCandidate candidate, Action finishedCallback);

        void HoleAngeboteForFree(Action finishedCallback);

        void OnTransfermarktAufgewertet();

        int GetPositionsKaderlimit(Fussballspielerposition position);

        bool IsPositionsLimitReached(Fussballspielerposition position);

        bool CanExceedKaderlimit(FussballspielerCandidate candidate);

        /// <summary>
        /// TimerFinished and OnTransfermarktAufgewertet take no arguments and return nothing, so
        /// they only signal the repository.
        /// </summary>
        void TimerFinished();

        bool IsAngebotValid { get; }
    }
}

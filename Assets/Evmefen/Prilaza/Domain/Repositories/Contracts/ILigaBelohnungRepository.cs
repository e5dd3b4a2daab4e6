/*
 * Contract holding reward state: SetCache and UpdateCache fill it, and three read-only properties
 * expose the type, level and history entry. ClaimLigaBelohnung delivers a LootboxContent through a
 * callback.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Backend.ActorBackend.Interfaces.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.UIEntities;
using System;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ILigaBelohnungRepository
    {
        BelohnungsTyp AvailableBelohnungsTyp { get; }
        LigaHistoryEntry HistoryEntry { get; }
        int NewLigaLevel { get; }
        void SetCache(BelohnungsTyp typ, int currentLigaLevel, LigaHistoryEntry previousEntry);
        bool HasBelohnung();
        bool IsLootboxAvailable(BelohnungsTyp typ);
        /// <summary>
        /// Takes no identifying argument, so it acts on whatever state the repository already
        /// holds.
        /// </summary>
        void ClaimLigaBelohnung(Action<LootboxContent> callback);
        void UpdateCache(LigaWrapper previousLiga);
        void ResetBelohnung();
    }
}

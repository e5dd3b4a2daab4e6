/*
 * Contract over a LootboxStates cache, keyed mostly by long gebaeude instance id. It adds and
 * claims lootboxes, raises and reads Oeffnungsbedingungen counters, and exposes state wrappers
 * along with a per-instance state map.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.UIEntities;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ILootboxRepository
    {
        void SetCache(LootboxStates states);

        bool IsClaimable(long gebaeudeInstanceId);

        void ProcessLootboxContent(LootboxContent content);

        void AddLootbox(long gebaeudeInstanceId);

        void Claim(long gebaeudeInstanceId, Action<LootboxContentWrapper> callback);

        Lootbox GetLootboxByGebaeudeInstance(long gebaeudeInstance);

        /// <summary>
        /// The flag defaults to false when omitted, and the LootboxBedingung overload further down
        /// takes no such flag.
        /// </summary>
        LootboxStateWrapper GetLootboxStateWrapper(long gebaeudeInstanceId, bool clearOeffnungsbedinungen = false);

        int GetTemporaryOeffnungsBedinungen(long gebaeudeInstanceId, bool clearOeffnungsbedinungen);

        void IncreaseOeffnungsBedingungen(long gebaeudeInstanceId, int amount);

        /// <summary>
        /// These overloads are keyed by a LootboxBedingung instead of a gebaeude instance id, and
        /// mirror the two members above.
        /// </summary>
        int GetTemporaryOeffnungsBindungen(LootboxBedingung lootboxBedingung, bool clearOeffnungsbedinungenD);
        void IncreaseOeffnungsBedingungen(LootboxBedingung lootboxBedingung, int amount);

        LootboxStateWrapper GetLootboxStateWrapper(LootboxBedingung lootboxBedingung);

        Dictionary<long, LootboxGebaeudeStatesModel> GetLootboxGebaeudeStates();

        void CheckIfAllLootboxesAreCollectedInOneGo(long gebaeudeInstanceId, bool alleLootboxenWarenVerfuegbar);
    }
}

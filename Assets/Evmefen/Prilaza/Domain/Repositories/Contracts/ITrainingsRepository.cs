/*
 * Contract over a cache of TrainingsablaufGebaeude keyed by long gebaeude id. It starts, boosts,
 * collects and instantly finishes trainings through callbacks. It exposes running trainings per
 * building, per Guid or as one list, lists the items and candidates per slot, and finds free
 * slots.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.RestEntity;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ITrainingsRepository
    {
        Dictionary<long, TrainingsablaufGebaeude> Get();

        void SetCache(Dictionary<long, TrainingsablaufGebaeude> newCache);

        Dictionary<long, Trainingsablauf> GetRunningTrainings(long gebaeudeId);

        TrainingsablaufBoost GetBoost(long gebaeudeId);

        void StartTraining(StartTrainingRequest request, Action<TrainingsablaufWrapper> callback);

        /// <summary>
        /// StartTraining delivers a TrainingsablaufWrapper, while both collecting and SofortBeenden
        /// deliver a LootboxContentWrapper to their callbacks.
        /// </summary>
        void AbholenTraining(AbholungTrainingRequest request, Action<LootboxContentWrapper> callback);

        void BoostTraining(long gebaeudeId, Action<TrainingsablaufBoost> callback);

        Dictionary<TrainingsitemTyp, List<TrainingsitemWrapper>> GetItems(long gebaeudeId);

        bool HasAnyItemsForTraining(long gebaeudeId);

        /// <summary>
        /// This overload filters by TrainingsitemTyp alone, whereas the one above groups one
        /// building's items by type.
        /// </summary>
        List<TrainingsitemWrapper> GetItems(TrainingsitemTyp itemTyp);

        TrainingsitemWrapper GetItem(long itemId);

        List<Trainingsablauf> GetAllRunningTrainings();

        Dictionary<Guid, Trainingsablauf> GetAllFussballspielerTrainingsablaufMapping();

        /// <summary>
        /// Slot ids are long here and in GetSlotIndex, but int in SofortBeenden and
        /// GetNextFreeSlotInBuilding, so callers must convert between the two.
        /// </summary>
        List<FussballspielerCandidate> GetAllFussballspieler(long gebaeudeId, long slotId);

        TrainingsitemWrapper GetTrainingsitem(long gebaeudeId, long slotId);

        void GiveReward(Guid fussballspielerId, TrainingsitemWrapper trainingsItem);

        List<TrainingsitemTyp> GetAllowedTrainings(long gebaeudeId);

        /// <summary>
        /// The price is derived from the remaining TimeSpan alone, with no building or slot
        /// argument.
        /// </summary>
        int GetSofortBeendenPrice(TimeSpan restTime);

        void SofortBeenden(long gebaeudeId, int slotId, Action<LootboxContentWrapper> callback);

        TrainingStateWrapper GetGebaeudeStatesAndSetCacheForGebaeudeStates();

        bool IsAnySlotFreeInBuilding(long buildingId);

        int GetNextFreeSlotInBuilding(long buildingId);

        void AddTrainingGebaeude(long gebaeudeInstanceId);

        long GetGebaeudeInstanceId(Guid trainingsidentifier);

        long GetSlotIndex(long gebaeudeInstanceId, Guid trainingsidentifier);
    }
}

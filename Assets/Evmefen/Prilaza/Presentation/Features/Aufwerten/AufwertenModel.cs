/*
 * Data bag for one building upgrade, shared by the upgrade view, the cost rows and the reward
 * dialog. AufwertenCostsMet is stored as given rather than derived from AufwertenCosts. Of the
 * slot and bonus counts, the reward container reads only NewPlayerSlots and MaxStaerkeBonus.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenModel
    {
        public GebaeudeWrapper Wrapper;
        public RewardGebaeudeStufeItem RewardGebaeudeStufeItem;
        public List<AufwertenCostSlotModel> AufwertenCosts;
        public bool AufwertenCostsMet;
        public LootboxStateWrapper LootboxStateWrapper;
        public int TrainingsSlots;
        public int DefensivTaktikSlots;
        public int OffensivTaktikSlots;
        public int NewPlayerSlots;
        public int MaxStaerkeBonus;
        public TrainingsitemTyp TrainingType;
    }
}

/*
 * Kinds of hover icon, covering upgrade, idle, training, lootbox, item, construction and warning
 * states, with None as the zero value.
 */
namespace Evmefen.Shared.Entities {
    public enum HoverIconTyp {
        None,
        Upgradable,
        Idle,
        TrainingComplete,
        TrainingRunning,
        BoostEnabled,
        PersonaltrainerComplete,

        ErholungComplete,

        KonditionsTrainingComplete,

        LootboxClaiming,
        LootboxClaimable,
        ItemsClaimable,
        BuildingInConstruction,
        IsBuildingClaimable,
        RenovierbarIcon,
        WARNING
    }
}

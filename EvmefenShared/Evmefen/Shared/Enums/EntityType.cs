/*
 * Kinds of game entity, from training items and tactics to players, buildings, lootbox references
 * and coin or cash packages.
 */
namespace Evmefen.Shared.Enums {
    public enum EntityType {
        TrainingsItem,
        Spielsystem,
        Taktikanweisung,
        Spezialaktion,
        Motivationsbonus,
        ZwischenItem,
        Fussballspieler,
        Gebaeude,
        Forschungsdokument,
        LootboxRef,
        Spielerfaehigkeit,
        TaktikItemOffensiv,
        TaktikItemDefensiv,
        UniqueTrikotPart,
        CoinPaket,
        CashPaket
    }
}

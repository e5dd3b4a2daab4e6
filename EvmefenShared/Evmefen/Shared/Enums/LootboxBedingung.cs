/*
 * Condition attached to a lootbox, or Keine for none.
 */
namespace Evmefen.Shared.Enums {
    public enum LootboxBedingung {
        Keine,
        Tore,
        Spiele,
        Training,
        TaeglichesLimit,
        Aufwertung
    }
}

/*
 * Rarity tiers ascending from Gewoehnlich 0 to Legendaer 5, with Guaranteed at 6.
 */
namespace Evmefen.Shared.Enums {
    public enum Raritaetsstufe {
        Gewoehnlich = 0,
        Normal,
        Ungewoehnlich,
        Selten,
        Episch,
        Legendaer,
        Guaranteed
    }
}

/*
 * Team section from goal through defence and midfield to attack.
 */
namespace Evmefen.Shared.Enums {
    public enum Mannschaftsteil {
        Tor,
        Abwehr,
        Mittelfeld,
        Sturm
    }
}

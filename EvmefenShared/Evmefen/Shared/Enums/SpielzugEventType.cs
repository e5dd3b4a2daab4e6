/*
 * Event a move produces: no goal, goal or card.
 */
namespace Evmefen.Shared.Enums {
    public enum SpielzugEventType {
        KeinTor,
        Tor,
        Karte
    }
}

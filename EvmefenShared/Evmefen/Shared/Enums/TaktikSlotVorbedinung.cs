/*
 * Precondition kind for a tactic slot: club level or building.
 */
namespace Evmefen.Shared.Enums {
    public enum TaktikSlotVorbedinung {
        Clublevel = 0,
        Gebaeude
    }
}

/*
 * Result of a Weltpokal match: win, loss or draw.
 */
namespace Evmefen.Shared.Entities.Weltpokal {
    public enum WeltpokalErgebnis {
        Sieg,
        Niederlage,
        Unentschieden
    }
}

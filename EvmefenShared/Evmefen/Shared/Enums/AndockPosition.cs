/*
 * Docking direction, the four compass points then the four diagonals.
 */
namespace Evmefen.Shared.Enums {

    public enum AndockPosition {
        Nord,
        Sued,
        Ost,
        West,
        NordWest,
        NordOst,
        SuedWest,
        SuedOst
    }
}

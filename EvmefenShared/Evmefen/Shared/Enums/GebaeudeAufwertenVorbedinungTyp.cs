/*
 * Kind of precondition for upgrading a building: a club level or another building.
 */
namespace Evmefen.Shared.Enums {
    public enum GebaeudeAufwertenVorbedinungTyp {
        Clublevel = 0,
        Gebaeude
    }
}

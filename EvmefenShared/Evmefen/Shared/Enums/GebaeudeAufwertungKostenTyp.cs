/*
 * Kind of building upgrade cost: resources or items.
 */
namespace Evmefen.Shared.Enums {
    public enum GebaeudeAufwertungKostenTyp {
        Resource = 0,
        Items
    }
}

/*
 * Building categories, starting at Ressourcen with value 0.
 */
namespace Evmefen.Shared.Enums {

    public enum GebaeudeKategorie {
        Ressourcen = 0,
        Herstellung,
        Clubhaus,
        Dekoration,
        Stadion
    }
}

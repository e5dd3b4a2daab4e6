/*
 * Which side has the current move: none, home or away.
 */
namespace Evmefen.Shared.Enums {
    public enum Spielzug {
        KeinSpielzug,
        HeimSpielzug,
        AuswaertsSpielzug
    }
}

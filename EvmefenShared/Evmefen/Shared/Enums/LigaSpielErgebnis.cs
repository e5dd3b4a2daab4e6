/*
 * League match result; Ungespielt, value 0, marks an unplayed match.
 */
namespace Evmefen.Shared.Enums {
    public enum LigaSpielErgebnis {
        Ungespielt,
        Unentschieden,
        HeimSieg,
        AuswaertsSieg
    }
}

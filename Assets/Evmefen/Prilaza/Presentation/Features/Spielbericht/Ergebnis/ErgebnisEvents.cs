/*
 * Ergebnis screen events, covering end, replay, claim, close, money animation finish and a home
 * win.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
    public enum ErgebnisEvents
    {
        Ended,
        Replay,
        ClaimMatch,
        CloseScreen,
        MoneyAnimFinished,
        HeimWon
    }
}

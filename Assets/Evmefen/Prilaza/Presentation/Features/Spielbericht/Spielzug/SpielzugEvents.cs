/*
 * Spielzug view events: hide, show an Ereignis, and phase done.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug
{
    public enum SpielzugEvents
    {
        Hide,
        ShowEreignis,
        PhaseDone
    }
}

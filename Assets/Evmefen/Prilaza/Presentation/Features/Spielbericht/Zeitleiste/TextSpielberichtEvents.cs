
/*
 * Text Spielbericht events for closing, minute display, Spielzug creation, start and finish,
 * Ereignis end, and two kinds of skip.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste
{
    public enum TextSpielberichtEvents
    {
        CloseTextspielbericht,
        MinuteDisplayed,
        SpielzugFinished,
        StartSpielzugIsDisplayed,
        SpielzugCreated,
        EreignisIsEnded,
        SkipToNextEvent,
        SkipSpielZug
    }
}

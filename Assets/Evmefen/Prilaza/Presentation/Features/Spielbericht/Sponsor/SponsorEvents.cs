/*
 * Sponsor screen events: Skip or ShowIntro.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Sponsor
{
    public enum SponsorEvents
    {
        Skip,
        ShowIntro
    }
}

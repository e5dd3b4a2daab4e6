/*
 * Match outcome, with Home as the default 0, then Enemy or Draw.
 */
namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis
{
	public enum MatchWinner
	{
        Home, Enemy, Draw
    }
}

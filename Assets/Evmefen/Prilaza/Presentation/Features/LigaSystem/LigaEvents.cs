/*
 * League screen events, covering the start screen, the match, StartMatch and ShowNichtAntritt.
 */
namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public enum LigaEvents
	{
		ShowSpielStarten, ShowMatch, StartMatch, ShowNichtAntritt
	}
}

/*
 * Spieltag group paging: show the current group, the next or the previous.
 */
namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public enum LigaSpielPlanEvents
	{
		ShowSpieltagGruppe, ShowNextSpieltagGruppe, ShowPrevSpieltagGruppe
	}
}

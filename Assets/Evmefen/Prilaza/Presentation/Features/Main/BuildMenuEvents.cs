/*
 * Build menu events: show, hide, update, unlock a building, tooltip and entering drag.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main
{
	public enum BuildMenuEvents
	{
		ShowBuildMenu, HideBuildMenu, UnlockBuilding, UpdateBuildMenu, ShowTooltip, EnterDrag
	}
}

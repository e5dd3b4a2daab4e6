/*
 * Auto-focus steps: CreateOverlayFocus and FocusOnBuilding, ending in FocusCompleted or
 * FocusAborted.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
	public enum AutoFocusBuildingEvents
	{
		CreateOverlayFocus, FocusOnBuilding, FocusCompleted, FocusAborted
    }
}

/*
 * Tactic slot view states, with None as zero before Free, Locked and Filled.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public enum TaktikSlotViewState
	{
		None,
		Free,
		Locked,
        Filled
	}
}

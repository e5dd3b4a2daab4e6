/*
 * Vereinsgelaende events for taps, UI entries, Bau mode on and off, building and moving, view
 * updates, and scene readiness.
 */
namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
	public enum VereinsgelaendeEvents
	{
	    Interacted, MyTeamUiInteracted, ClubhausMainUiInteracted, EnableBauModus, DisableBauModus, BuildBuilding, MoveBuilding, UpdateBuildingView, AllGebaeudeInitialized, SceneChangeStarted, ScenePrepared
    }
}

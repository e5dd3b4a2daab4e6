/*
 * Mannschaftsstaerke events for four team-part buttons and the Spielsystem.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public enum MyTeamUiMannschaftsstaerkeEvents
	{
		SturmButtonInteracted,
		MittelfeldButtonInteracted,
		AbwehrButtonInteracted,
		TorButtonInteracted,
        SpielsystemInteracted
	}
}

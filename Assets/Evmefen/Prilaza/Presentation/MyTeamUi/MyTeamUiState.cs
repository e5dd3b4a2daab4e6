/*
 * MyTeam UI states: Kader first, then three Aufstellung states.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public enum MyTeamUiState
	{
		Kader,
		Aufstellung,
		AufstellungSetSpielsystem,
		AufstellungSpielerwechsel
	}
}

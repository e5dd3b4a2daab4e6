/*
 * Lineup screen events, numbered 0 to 9 in declaration order, from SpielsystemAendernSelected to
 * TaktikitemChanged.
 */
namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
	public enum MyTeamUiAufstellungEvents
	{
		SpielsystemAendernSelected,
		SpielerWechselnSelected,
		AufstellungChanged,
		SpielsystemChanged,
		SpielsystemSelected,
		SpielsystemAendernFinished,
		BackToOverview,
		SpielerWechseln,
		ShowSpielerSelect,
		TaktikitemChanged
	}
}

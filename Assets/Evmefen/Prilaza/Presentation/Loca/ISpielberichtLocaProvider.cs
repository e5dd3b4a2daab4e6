/*
 * Localized match-report lines: Anstoss, a Spielzug starting for a club, a goal with the running
 * score, and the end of the game.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface ISpielberichtLocaProvider
	{
		string GetAnstoss();
		string GetSpielzugBeginnt(string clubname, bool isHeim);
		string GetTorGefallen(SpielberichtFussballspieler fussballspieler, int heimtore, int auswaertstore, string clubname, bool isHeim);
		string GetEndOfGame();
	}
}

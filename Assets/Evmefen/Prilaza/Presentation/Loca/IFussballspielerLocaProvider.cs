/*
 * Localized player position and Mannschaftsteil names plus a Gesperrt tooltip, each with a
 * default-language counterpart.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IFussballspielerLocaProvider
	{
		string GetFussballspielerPosition(Fussballspielerposition position);
		string GetFussballspielerPositionLongName(Fussballspielerposition position);
		string GetGesperrtTooltip(int sperrzeit);
		/// <summary>
		/// Here getLongName defaults to false, but the DefaultLanguage counterpart requires it
		/// explicitly.
		/// </summary>
		string GetMannschaftsteil(Mannschaftsteil positionType, bool getLongName = false);

		string GetFussballspielerPositionDefaultLanguage(Fussballspielerposition position);
		string GetFussballspielerPositionLongNameDefaultLanguage(Fussballspielerposition position);
		string GetMannschaftsteilDefaultLanguage(Mannschaftsteil positionType, bool getLongName);
		string GetGesperrtTooltipDefaultLoca(int sperrzeit);
	}
}

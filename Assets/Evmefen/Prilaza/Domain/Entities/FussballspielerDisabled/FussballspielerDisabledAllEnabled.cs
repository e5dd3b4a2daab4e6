/*
 * A rule that disables no one: IsDisabled is always false and HasEnoughFrische always true, for
 * any argument, null included.
 */
using System;

namespace Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled
{
	/// <summary>
	/// Kein Spieler ist deaktiviert
	/// </summary>
	public class FussballspielerDisabledAllEnabled : IFussballspielerDisabled
	{
		public Boolean IsDisabled(FussballspielerCandidate fussballspielerCandidate)
		{
			return false;
		}

		public Boolean HasEnoughFrische(FussballspielerCandidate fussballspielerCandidate)
		{
			return true;
		}
	}
}

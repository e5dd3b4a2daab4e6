/*
 * A rule with exactly one enabled player. It compares by Id, so another wrapper instance of the
 * same player is enabled too.
 */
using System;

namespace Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled
{
	/// <summary>
	/// Alle Spieler außer dem ausgewählten sind deaktiviert
	/// </summary>
	public class FussballspielerDisabledAllExceptOne : IFussballspielerDisabled
	{
		private readonly FussballspielerCandidate enabledCandidate;

		public FussballspielerDisabledAllExceptOne(FussballspielerCandidate enabledCandidate)
		{
			this.enabledCandidate = enabledCandidate;
		}

		public Boolean IsDisabled(FussballspielerCandidate fussballspielerCandidate)
		{
			// A null candidate counts as disabled. The candidate given to the constructor must not
			// be null.
			return fussballspielerCandidate == null || fussballspielerCandidate.Id != this.enabledCandidate.Id;
		}

		public Boolean HasEnoughFrische(FussballspielerCandidate fussballspielerCandidate)
		{
			// Freshness is never a reason to disable here.
			return true;
		}
	}
}

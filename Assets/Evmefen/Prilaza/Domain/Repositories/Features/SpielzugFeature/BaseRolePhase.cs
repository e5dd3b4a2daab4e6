/*
 * Holds the previous, current and next player of one side across consecutive phases, plus the
 * current phase's position. Subclasses combine its helpers into action checks.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class BaseRolePhase
	{
		public SpielberichtFussballspielerWrapper PreviousFussballspieler { get; set; }

		public SpielberichtFussballspielerWrapper CurrentFussballspieler { get; set; }

		public SpielberichtFussballspielerWrapper NextFussballspieler { get; set; }

		public Fussballspielerposition Position { get; set; }

		/// <summary>
		/// A player exists only when both the wrapper and its Entity are set, so an empty lineup
		/// slot counts as absent.
		/// </summary>
		protected bool PreviousExists()
		{
			return PreviousFussballspieler != null && PreviousFussballspieler.Entity != null;
		}

		protected bool CurrentExists()
		{
			return CurrentFussballspieler != null && CurrentFussballspieler.Entity != null;
		}

		protected bool NextExists()
		{
			return NextFussballspieler != null && NextFussballspieler.Entity != null;
		}

		/// <summary>
		/// Two null wrappers also count as equal here.
		/// </summary>
		protected bool IsCurrentAndNextEqual()
		{
			return ReferenceEquals(CurrentFussballspieler, NextFussballspieler);
		}
		protected bool IsPreviousAndCurrentEqual()
		{
			return ReferenceEquals(PreviousFussballspieler, CurrentFussballspieler);
		}
	}
}

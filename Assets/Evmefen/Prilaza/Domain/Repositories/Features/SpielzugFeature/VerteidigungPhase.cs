/*
 * Describes the defending side of one phase of a move. The constructor resolves the defenders of
 * the previous, current and next phase by matching each phase's Abwehr position against the given
 * line-up. The query methods report on the current phase.
 */
using System.Linq;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class VerteidigungPhase : BaseRolePhase
	{
		readonly bool isTorwart = false;

		public VerteidigungPhase(SpielzugPhaseResult previousPhase, SpielzugPhaseResult currentPhase,
			SpielzugPhaseResult nextPhase, List<SpielberichtFussballspielerWrapper> mannschaft)
		{
			if (previousPhase != null)
			{
				PreviousFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == previousPhase.Abwehr);
			}

			CurrentFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == currentPhase.Abwehr);
			// This is derived from the position itself, so it holds even when no player in the
			// line-up has that position.
			isTorwart = currentPhase.Abwehr == Fussballspielerposition.TW;

			if (nextPhase != null)
			{
				NextFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == nextPhase.Abwehr);
			}

			Position = currentPhase.Abwehr;
		}

		/// <summary>
		/// Gibt es in dieser Phase einen Verteidiger.
		/// </summary>
		public bool HasVerteidiger()
		{
			return CurrentExists();
		}

		/// <summary>
		/// Gibt es einen Hartnäckigen Verteidiger.
		/// </summary>
		public bool IsHartnaeckigerVerteidiger()
		{
			return CurrentExists() && IsPreviousAndCurrentEqual();
		}

		public bool IsTorwart()
		{
			return isTorwart;
		}
	}
}

/*
 * Finds the attacking player for three consecutive phases of a move by matching the position each
 * phase records against the attacking team, then classifies what the current attacker does.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class AngriffPhase : BaseRolePhase
	{
		public AngriffPhase(SpielzugPhaseResult previousPhase, SpielzugPhaseResult currentPhase, SpielzugPhaseResult nextPhase, List<SpielberichtFussballspielerWrapper> mannschaft)
		{
			if (previousPhase != null)
				PreviousFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == previousPhase.Angriff);

			CurrentFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == currentPhase.Angriff);

			if (nextPhase != null)
				NextFussballspieler = mannschaft.FirstOrDefault(x => x.AufgestelltePosition == nextPhase.Angriff);


			Position = currentPhase.Angriff;
		}

		public bool HasAngreifer()
		{
			return CurrentExists();
		}

		public bool IsFehlpass()
		{
			return PreviousExists() && CurrentExists() == false;
		}

		public bool IsDribbler()
		{
			// A dribble means the same wrapper keeps the ball into the next phase. When there is
			// no next phase, Next is null, so an existing attacker counts as a pass.
			return CurrentExists() && IsCurrentAndNextEqual();
		}

		public bool IsPass()
		{
			return CurrentExists() && IsCurrentAndNextEqual() == false;
		}
	}
}

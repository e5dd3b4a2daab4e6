/*
 * Classifies the first phase of a move. A successful attack becomes a dribble or a pass, marked
 * pressed or free depending on whether a defender stands opposite. A failed attack always becomes
 * a ball loss.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	using Evmefen.Shared.Entities;

	public class Phase1Analyzer : BasePhaseAnalyzer
	{
		public PhasenResult GetResult(SpielzugPhaseResult phase, AngriffPhase angriff, VerteidigungPhase verteidigung)
		{
			var result = new PhasenResult(angriff.CurrentFussballspieler, angriff.Position, verteidigung.CurrentFussballspieler, verteidigung.Position, phase.IsAngriffSuccessful);
			result.KartenEvent = base.GetKartenEvent(phase.Karte, angriff, verteidigung);

            result.AngreiferBonus = phase.AngreiferBonus;
            result.VerteidigerBonus = phase.VerteidigerBonus;

            // With no current attacker, neither IsDribbler nor IsPass holds, so PhasenResultType
            // keeps its default value. There is no Fehlpass case because the first phase has no
            // previous attacker.
            if (phase.IsAngriffSuccessful)
			{
				if (angriff.IsDribbler())
				{
					if (verteidigung.HasVerteidiger())
					{
						result.PhasenResultType = PhasenResultType.DribblingBedraengt;
					}
					else
					{
						result.PhasenResultType = PhasenResultType.DribblingFreistehend;
					}
				}
				else if (angriff.IsPass())
				{
					if (verteidigung.HasVerteidiger())
					{
						result.PhasenResultType = PhasenResultType.PassBedraengt;
					}
					else
					{
						result.PhasenResultType = PhasenResultType.PassFreistehend;
					}
				}
			}
			else
			{
				result.PhasenResultType = PhasenResultType.Ballabnahme;
			}

			return result;
		}
    }
}

/*
 * Classifies the middle phase of a move, which has both a previous and a next phase to compare
 * against. Success splits into dribble or pass, and failure into misplaced pass or ball loss. Each
 * outcome is then refined by the defender, and the Hartnaeckigerverteidiger types are added.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	using Evmefen.Shared.Entities;

	public class Phase2Analyzer : BasePhaseAnalyzer
	{
		public PhasenResult GetResult(SpielzugPhaseResult phase, AngriffPhase angriff, VerteidigungPhase verteidigung)
		{
			var result = new PhasenResult(angriff.CurrentFussballspieler, angriff.Position, verteidigung.CurrentFussballspieler, verteidigung.Position, phase.IsAngriffSuccessful);
            result.KartenEvent = base.GetKartenEvent(phase.Karte, angriff, verteidigung);

            result.AngreiferBonus = phase.AngreiferBonus;
            result.VerteidigerBonus = phase.VerteidigerBonus;

            if (phase.IsAngriffSuccessful)
			{
				// The checks run in this order: no defender gives Freistehend, a defender for
				// which IsHartnaeckigerVerteidiger holds gives the Hartnaeckigerverteidiger type,
				// and any other defender gives Bedraengt.
				if (angriff.IsDribbler())
				{
					if (verteidigung.HasVerteidiger() == false)
					{
						result.PhasenResultType = PhasenResultType.DribblingFreistehend;
					}
					else if (verteidigung.IsHartnaeckigerVerteidiger())
					{
						result.PhasenResultType = PhasenResultType.DribblingHartnaeckigerverteidiger;
					}
					else
					{
						result.PhasenResultType = PhasenResultType.DribblingBedraengt;
					}
				}
				else if (angriff.IsPass())
				{
					if (verteidigung.HasVerteidiger() == false)
					{
						result.PhasenResultType = PhasenResultType.PassFreistehend;
					}
					else if (verteidigung.IsHartnaeckigerVerteidiger())
					{
						result.PhasenResultType = PhasenResultType.PassHartnaeckigerverteidiger;
					}
					else
					{
						result.PhasenResultType = PhasenResultType.PassBedraengt;
					}
				}
			}
			else if (angriff.IsFehlpass())
			{
				if (verteidigung.HasVerteidiger() == false)
				{
					result.PhasenResultType = PhasenResultType.FehlpassKeinVerteidiger;
				}
				else if (verteidigung.IsHartnaeckigerVerteidiger())
				{
					result.PhasenResultType = PhasenResultType.FehlpassHartnaeckigerverteidiger;
				}
				else
				{
					result.PhasenResultType = PhasenResultType.Fehlpass;
				}
			}
			else 
			{
				// All remaining failures are ball losses, and this branch does not test
				// HasVerteidiger.
				if (verteidigung.IsHartnaeckigerVerteidiger())
				{
					result.PhasenResultType = PhasenResultType.BallabnahmeHartnaeckigerverteidiger;
				}
				else
				{
					result.PhasenResultType = PhasenResultType.Ballabnahme;
				}
			}

			return result;
		}
    }
}

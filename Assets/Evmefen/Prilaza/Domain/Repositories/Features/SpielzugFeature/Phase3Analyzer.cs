/*
 * Classifies the final phase of a move as a shot or a misplaced pass. The last phase has no next
 * phase, so the attacker's dribble-or-pass split is not consulted. Outcomes depend on success, on
 * IsFehlpass and on the defender.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	using Evmefen.Shared.Entities;

	public class Phase3Analyzer : BasePhaseAnalyzer
	{
		public PhasenResult GetResult(SpielzugPhaseResult phase, AngriffPhase angriff, VerteidigungPhase verteidigung)
		{
			var result = new PhasenResult(angriff.CurrentFussballspieler, angriff.Position, verteidigung.CurrentFussballspieler, verteidigung.Position, phase.IsAngriffSuccessful);
            result.KartenEvent = base.GetKartenEvent(phase.Karte, angriff, verteidigung);

            result.AngreiferBonus = phase.AngreiferBonus;
            result.VerteidigerBonus = phase.VerteidigerBonus;

            // The defender checks run in order: no defender, then IsHartnaeckigerVerteidiger, then
            // IsTorwart, otherwise Bedraengt. A defender that passes both of the later checks
            // therefore gets the Hartnaeckigerverteidiger type.
            if (phase.IsAngriffSuccessful)
			{
				if (verteidigung.HasVerteidiger() == false)
				{
					result.PhasenResultType = PhasenResultType.TorschussFreistehend;
				}
				else if (verteidigung.IsHartnaeckigerVerteidiger())
				{
					result.PhasenResultType = PhasenResultType.TorschussHartnaeckigerverteidiger;
				}
				else if (verteidigung.IsTorwart())
				{
					result.PhasenResultType = PhasenResultType.TorschussTorwart;
				}
				else
				{
					result.PhasenResultType = PhasenResultType.TorschussBedraengt;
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
				else if (verteidigung.IsTorwart())
				{
					result.PhasenResultType = PhasenResultType.FehlpassTorwart;
				}
				else
				{
					result.PhasenResultType = PhasenResultType.Fehlpass;
				}
			}
			else
			{
				if (verteidigung.IsHartnaeckigerVerteidiger())
				{
					result.PhasenResultType = PhasenResultType.TorschussHartnaeckigerverteidigerFehlschlag;
				}
				else if (verteidigung.IsTorwart())
				{
					result.PhasenResultType = PhasenResultType.TorschussTorwartFehlschlag;
				}
				else 
				{
					result.PhasenResultType = PhasenResultType.TorschussBedraengtFehlschlag;
				}
			}

			return result;

		}
    }
}

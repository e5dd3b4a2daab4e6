/*
 * Shared base of the phase analyzers; it builds the card event for a phase from the current
 * attacker and current defender, or returns null when no card was given.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class BasePhaseAnalyzer
	{
		public KartenEvent GetKartenEvent(KartenTyp kartenTyp, AngriffPhase angriff, VerteidigungPhase verteidigung)
		{
			if (kartenTyp == KartenTyp.KeineKarte)
			{
				return null;
			}

			return new KartenEvent(
				angriff.CurrentFussballspieler,
				verteidigung.CurrentFussballspieler,
				kartenTyp
				);
		}
	}
}

/*
 * Carries the analyzed outcome of one phase. The attacker, the defender, their positions and the
 * success flag are fixed at construction; the result type, card event and bonuses are set
 * afterwards by the analyzers.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	using Evmefen.Prilaza.Domain.Entities;
	using Evmefen.Shared.Enums;

	public class PhasenResult
	{
		/// <summary>
		/// Each analyzer copies this value unchanged from the phase.
		/// </summary>
		public int AngreiferBonus;
        public int VerteidigerBonus;

		public PhasenResult(SpielberichtFussballspielerWrapper angreifer, Fussballspielerposition angreiferPosition, SpielberichtFussballspielerWrapper verteidiger, Fussballspielerposition verteidigerPosition, bool isSuccessful)
		{
			Angreifer = angreifer;
			AngreiferPosition = angreiferPosition;
			Verteidiger = verteidiger;
			VerteidigerPosition = verteidigerPosition;
			IsSuccessful = isSuccessful;
		}

		public PhasenResultType PhasenResultType { get; set; }

		/// <summary>
		/// Null when the phase had no card.
		/// </summary>
		public KartenEvent KartenEvent { get; set; }

		public SpielberichtFussballspielerWrapper Angreifer { get; private set; }

		public Fussballspielerposition AngreiferPosition { get; private set; }

		public SpielberichtFussballspielerWrapper Verteidiger { get; private set; }

		public Fussballspielerposition VerteidigerPosition { get; private set; }

		public bool IsSuccessful { get; private set; }
	}
}

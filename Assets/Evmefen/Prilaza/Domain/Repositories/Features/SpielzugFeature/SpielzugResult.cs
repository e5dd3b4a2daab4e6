using System.Collections.Generic;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature
{
	public class SpielzugResult
	{
		public List<SpielberichtFussballspielerWrapper> Heimteam;
		public List<SpielberichtFussballspielerWrapper> AuswaertsTeam;

		public Spielzug Spielzug;

		/// <summary>
		/// Get the PhaseResult for the first Phase
		/// </summary>
		public PhasenResult Phase1 { get; set; }
		/// <summary>
		/// Get the PhaseResult for the second Phase
		/// </summary>
		public PhasenResult Phase2 { get; set; }
		/// <summary>
		/// Get the PhaseResult for the third Phase
		/// </summary>
		public PhasenResult Phase3 { get; set; }
		/// <summary>
		/// Gets the spielminute.
		/// </summary>
		/// <value>The minute.</value>
		public int Minute { get; set; }

		/// <summary>
		/// Gets the goal scorer.
		/// </summary>
		/// <value>The torschuetze.</value>
		public SpielberichtFussballspielerWrapper Torschuetze { get; set; }

		/// <summary>
		/// Get the card event
		/// </summary>
		/// <value>The karten event.</value>
		public KartenEvent KartenEvent { get; set; }

		//aktuelle Tore bis zum jeweiligen Spielzug.
		public int HeimTore { get; set; }
		public int AuswaertsTore { get; set; }

		/// <summary>
		/// True only when both Phase1 and Phase2 are set.
		/// </summary>
		public bool HasAtLeast2Phases()
		{
			return Phase1 != null && Phase2 != null;
		}

		/// <summary>
		/// Haben diese Spieler eine direkte aktion?
		/// </summary>
		/// <returns>true if this instance is actor the specified fussballSpieler; otherwise, false.</returns>
		/// <param name="fussballSpieler">Fussball spieler.</param>
		public bool IsActeur(SpielberichtFussballspielerWrapper fussballSpieler)
		{
			// The goalkeeper always counts as an actor, even without a phase role.
			if (fussballSpieler.AufgestelltePosition == Fussballspielerposition.TW)
			{
				return true;
			}
			// Phase1 is dereferenced without a null check, so it must be set before calling this.
			if (Phase1.Angreifer == fussballSpieler)
			{
				return true;
			}
			if (Phase1.Verteidiger == fussballSpieler)
			{
				return true;
			
			}
			// A missing Phase2 ends the search, so Phase3 is never checked without Phase2.
			if (Phase2 == null)
			{
				return false;
			}
			if (Phase2.Angreifer == fussballSpieler)
			{
				return true;

			}
			if (Phase2.Verteidiger == fussballSpieler)
			{
				return true;
			}
			if (Phase3 == null)
			{
				return false;
			}
			if (Phase3.Angreifer == fussballSpieler)
			{
				return true;

			}
			if (Phase3.Verteidiger == fussballSpieler)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Hatte diese Phase eine Karte
		/// </summary>
		/// <returns>if has card</returns>
		public bool HasKarte()
		{
			// A card counts whether it sits on the result itself or on any of the three phases.
			return KartenEvent != null || (Phase1 != null && Phase1.KartenEvent != null) ||
				   (Phase2 != null && Phase2.KartenEvent != null) ||
				   (Phase3 != null && Phase3.KartenEvent != null);
		}
	}
}

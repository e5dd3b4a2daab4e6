using System;
using System.Collections.Generic;

using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	/// <summary>
	/// Holds the position weighting and strength bonus for the home and away sides, each keyed by
	/// Fussballspielerposition.
	/// </summary>
	public class IntroPhase
	{
		/// <summary>
		/// Gewichtung der Positionen im Spielsystem der Heimmannschaft
		/// </summary>
		public Dictionary<Fussballspielerposition, Single> HeimGewichtungsVerhaeltnis{ set; get; }

		public Dictionary<Fussballspielerposition, Single> AuswaertsGewichtungsVerhaeltnis{ set; get; }

		/// <summary>
		/// Stärkebonus je Position durch das Spielsystem der Heimmannschaft
		/// </summary>
		public Dictionary<Fussballspielerposition, Int32> HeimStaerkeBonus{ set; get; }

		public Dictionary<Fussballspielerposition, Int32> AuswaertsStaerkeBonus{ set; get; }
	}
}

/*
 * Wraps a match report with both lineups, two IntroPhase snapshots of position weights and
 * strength bonuses, and per-position flags for each side. Callers set every part except the
 * entity.
 */
using System;
using System.Collections.Generic;

using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class SpielberichtWrapper : EntityWrapper<Spielbericht>
	{
		public SpielberichtWrapper(Spielbericht spielbericht)
		{
			this.Entity = spielbericht;
		}

		public List<SpielberichtFussballspielerWrapper> HeimAufstellung{ set; get; }

		public List<SpielberichtFussballspielerWrapper> AuswaertsAufstellung{ set; get; }

		public IntroPhase BasicSpielsystemIntroPhase{ set; get; }

		public IntroPhase FinalSpielsystemIntroPhase{ set; get; }

		public Dictionary<Fussballspielerposition, Boolean> ImportantHeimPositions{ set; get; }

		public Dictionary<Fussballspielerposition, Boolean> ImportantAuswaertsPositions{ set; get; }
	}
}

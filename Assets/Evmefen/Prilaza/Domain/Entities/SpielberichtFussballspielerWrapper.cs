using System;

using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class SpielberichtFussballspielerWrapper : EntityWrapper<SpielberichtFussballspieler>
	{
		/// <summary>
		/// Position the player was set up at in this report, which may differ from their usual
		/// position.
		/// </summary>
		public Fussballspielerposition AufgestelltePosition{ set; get; }

		/// <summary>
		/// Bonus (oder Malus) auf die Spielerstärke durch Fähigkeiten, Taktik und Aufstellung
		/// </summary>
		public Int32 StaerkeBonus{ set; get; }
	}
}

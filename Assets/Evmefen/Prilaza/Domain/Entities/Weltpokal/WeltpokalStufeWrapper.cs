using System;

using Evmefen.Shared.Entities.Weltpokal;

namespace Evmefen.Prilaza.Domain.Entities.Weltpokal
{
	public class WeltpokalStufeWrapper : EntityWrapper<WeltpokalStufe>
	{
		public WeltpokalStufeWrapper(WeltpokalStufe stufe)
		{
			this.Entity = stufe;
		}

		/// <summary>
		/// Punkte für einen Sieg
		/// </summary>
		public Int32 WinPoints{ set; get; }

		public Boolean IsFefaGebauedeRenoviert{ set; get; }

		/// <summary>
		/// Die meisten Punkte, die in der Stufe mit allen Spielen und Zusatzspielen erreicht werden können
		/// </summary>
		public Int32 MaxPunkteAnzahl
		{
			get
			{
				// Counts every game as a win. Example: 10 games including extra games at 3 points
				// give 30.
				return this.Entity.AnzahlMaxSpieleUndZusatzSpiele * this.WinPoints;
			}
		}
	}
}

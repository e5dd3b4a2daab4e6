/*
 * Wraps a league table entry with a club name and club level, which a
 * LigaTabelleEntryWrapperBuilder fills in through CreateInstance.
 */
using System;

using Evmefen.Shared.Entities.Ligasystem;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LigaTabelleEntryWrapper : EntityWrapper<LigaTabelleEntry>
	{
		public String	Clubname;
		public Int32	Clublevel;

		/// <summary>
		/// Anzahl der gespielten Spiele
		/// </summary>
		public Int32 AmountSpiele
		{
			get
			{
				// Derived from the entity's counts, e.g. 5 wins, 2 draws and 3 losses give 10.
				return this.Entity.AnzahlSiege + this.Entity.AnzahlUnentschieden + this.Entity.AnzahlNiederlagen;
			}
		}

		public static LigaTabelleEntryWrapper CreateInstance(LigaTabelleEntryWrapperBuilder builder)
		{
			return builder.Build(new LigaTabelleEntryWrapper());
		}
	}
}

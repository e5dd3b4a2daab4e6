using System;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class Kategorie
	{
		public KategorieType Type{ set; get; }

		/// <summary>
		/// Wert des Enums der Kategorie (Raritaetsstufe oder TrainingsitemTyp)
		/// </summary>
		public Int32 EnumValue{ set; get; }
	}
}

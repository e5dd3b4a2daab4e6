using System;

namespace Evmefen.Prilaza.Domain.Entities
{
	/// <summary>
	/// Der Preis eines Store-Produkts in Euro und ob er aus dem Wechselkurs berechnet werden konnte
	/// </summary>
	public class EuroExchangeStatus
	{
		/// <summary>
		/// Public fields default to false and 0 until set.
		/// </summary>
		public Boolean IsSuccessfull;
		public Decimal Price;
	}
}

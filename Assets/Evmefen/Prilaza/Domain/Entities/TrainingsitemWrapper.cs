using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TrainingsitemWrapper : EntityWrapper<TrainingsItem>, IEntityItemWrapper
	{
		/// <summary>
		/// Anzahl des Trainingsitems im Inventar
		/// </summary>
		public Int32 Amount{ set; get; }

		/// <summary>
		/// Die Spielerfähigkeit, die das Trainingsitem trainiert (null, wenn es keine trainiert)
		/// </summary>
		public Spielerfaehigkeit Faehigkeit{ set; get; }

		/// <summary>
		/// Anzahl der Trainingsplätze je Mannschaftsteil
		/// </summary>
		public Dictionary<Mannschaftsteil, Int32> Mannschaftsteile{ set; get; }

		/// <summary>
		/// Preis um ein Training mit diesem Item sofort zu beenden
		/// </summary>
		public Int32 SofortBeendenPrice{ set; get; }

		/// <summary>
		/// Exposes the wrapped TrainingsItem as its Item base type for IEntityItemWrapper.
		/// </summary>
		public Item Item
		{
			get
			{
				return this.Entity;
			}
		}

		/// <summary>
		/// Build receives a fresh wrapper with nothing set; every value on it comes from the
		/// builder.
		/// </summary>
		public static TrainingsitemWrapper CreateInstance(TrainingsitemWrapperBuilder builder)
		{
			return builder.Build(new TrainingsitemWrapper());
		}
	}
}

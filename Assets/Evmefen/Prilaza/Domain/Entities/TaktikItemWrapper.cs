/*
 * Wraps a tactic item with its inventory count and is built through TaktikItemWrapperBuilder.
 */
using System;

using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class TaktikItemWrapper : EntityWrapper<TaktikItemBase>, IEntityItemWrapper
	{
		/// <summary>
		/// Anzahl des Taktikitems im Inventar
		/// </summary>
		public Int32 Amount{ set; get; }

		public Item Item
		{
			get
			{
				// Hands out the wrapped TaktikItemBase itself as an Item.
				return this.Entity;
			}
		}

		public static TaktikItemWrapper CreateInstance(TaktikItemWrapperBuilder builder)
		{
			return builder.Build(new TaktikItemWrapper());
		}
	}
}

using System;

using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class ItemFreischaltungWrapper : EntityWrapper<ItemFreischaltung>
	{
		/// <summary>
		/// Prüft ob das Itemgebäude Items zum Freischalten hat
		/// </summary>
		/// <param name="gebaeudeId">Int64</param>
		/// <returns>Boolean</returns>
		public Boolean ContainsGebaeude(Int64 gebaeudeId)
		{
			return this.Entity.GebaeudeToItems.ContainsKey(gebaeudeId);
		}

		/// <summary>
		/// Entity is set by the builder, and ContainsGebaeude reads through it.
		/// </summary>
		public static ItemFreischaltungWrapper CreateInstance(ItemFreischaltungWrapperBuilder builder)
		{
			return builder.Build(new ItemFreischaltungWrapper());
		}
	}
}

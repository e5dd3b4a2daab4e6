/*
 * Holds a lootbox's content with a keyed entry dictionary and a sorted entry list, and gives index
 * access to the sorted list. The private constructor leaves CreateInstance as the only way in,
 * which hands a fresh wrapper to LootboxContentBuilder.Build to fill.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Evmefen.Shared.UIEntities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Enums;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class LootboxContentWrapper : EntityWrapper<LootboxContent>
	{
		private LootboxContentWrapper()
		{
		}

		public Lootbox Lootbox{ set; get; }

		public Dictionary<String, LootboxContentEntry> Items { set; get; }

		public List<KeyValuePair<String, LootboxContentEntry>> SortedItems { set; get; }

		/// <summary>
		/// Counts items and currencies of the underlying entity, not the entries in Items or
		/// SortedItems.
		/// </summary>
		public Int32 AllItemCount
		{
			get
			{
                return Entity.Items.Count + Entity.Currencies.Count;
			}
		}

		public static LootboxContentWrapper CreateInstance(LootboxContentBuilder builder)
		{
			return builder.Build(new LootboxContentWrapper());
		}

		public LootboxContentEntry GetLootBoxItem(Int32 index)
		{
			Int32 count = this.SortedItems.Count;

			// Negative or too large indices return null instead of throwing; with 3 sorted
			// entries, index 3 gives null.
			if (index >= count || index < 0)
			{
				return null;
			}

			return this.SortedItems.ElementAt(index).Value;
		}
	}
}

using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class IngameShopContainerWrapper : EntityWrapper<IngameShopContainer>
	{
		/// <summary>
		/// Back-reference set by IngameShopKategorieBuilder.
		/// </summary>
		public IngameShopKategorieWrapper Kategorie{ set; get; }

		/// <summary>
		/// Die Items, die der Container enthält
		/// </summary>
		public List<Item> Items{ set; get; }

		/// <summary>
		/// Die Währung, in der der Container bezahlt wird, und sein Preis darin
		/// </summary>
		public ResourceType CurrencyType{ set; get; }
		/// <summary>
		/// 0 with CurrencyType Free for a container without a price.
		/// </summary>
		public Int32 Price{ set; get; }

		/// <summary>
		/// int.MaxValue when the container has no purchase limit.
		/// </summary>
		public Int32 PurchasesLeft{ set; get; }
		public Boolean HasPurchasesLeft{ set; get; }
		public Boolean HasEnoughMoneyToBuy{ set; get; }
		public Boolean IsClubLevelTooLow{ set; get; }

		/// <summary>
		/// Die garantierte Währung einer Lootbox im Container
		/// </summary>
		public Resource GarantiertResource{ set; get; }

		public LootboxStateWrapper LootboxStateWrapper{ set; get; }
		public LootboxContentWrapper LootboxContentWrapper{ set; get; }

		public static IngameShopContainerWrapper CreateInstance(IngameShopContainerBuilder builder)
		{
			return builder.Build(new IngameShopContainerWrapper());
		}
	}
}

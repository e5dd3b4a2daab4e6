using System;
using System.Collections.Generic;

using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities
{
	/// <summary>
	/// Shop category wrapper; the unlock currency and price are set on top of the wrapped
	/// IngameShopKategorie entity.
	/// </summary>
	public class IngameShopKategorieWrapper : EntityWrapper<IngameShopKategorie>
	{
		public List<IngameShopContainerWrapper> Containers{ set; get; }

		/// <summary>
		/// Die Währung, mit der die Kategorie freigeschaltet wird, und der Preis darin
		/// </summary>
		public ResourceType ResourceType{ set; get; }
		public Int32 Price{ set; get; }

		/// <summary>
		/// Die Kategorie muss noch gekauft werden
		/// </summary>
		public Boolean IsLocked{ set; get; }

		public Boolean IsAvailable{ set; get; }

		/// <summary>
		/// The builder fills the new instance and returns it.
		/// </summary>
		public static IngameShopKategorieWrapper CreateInstance(IngameShopKategorieBuilder builder)
		{
			return builder.Build(new IngameShopKategorieWrapper());
		}
	}
}

/*
 * Answer to buying an ingame shop container, carrying only the purchase validation result.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.UIEntities
{
	[DataContract]
	[Serializable]
	public class IngameShopContainerBuyResult
	{
		[DataMember]
		public IngameShopPurchaseValidationResult ValidState { get; set; }
	}
}

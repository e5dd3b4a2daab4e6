/*
 * Holds what a lootbox gives: amounts of currencies by resource type and amounts of items by
 * unique id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.UIEntities
{
	[DataContract]
	[Serializable]
	public class LootboxContent
	{
		public LootboxContent()
		{
			// Both dictionaries start empty, so new content can be filled without null checks.
			Currencies = new Dictionary<ResourceType, int>();
			Items = new Dictionary<string, int>();
		}

		[DataMember]
		public Dictionary<ResourceType, Int32> Currencies { get; set; }

		/// <summary>
		/// Amount of each item by its unique id.
		/// </summary>
		[DataMember]
		public Dictionary<String, Int32> Items { get; set; }
	}
}

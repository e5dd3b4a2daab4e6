/*
 * Pairs an item with how many of it are held.
 */
using System;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.UIEntities
{
	public class BaseItemInventarStack
	{
		public Item Item { get; set; }

		public Int32 Count { get; set; }
	}
}

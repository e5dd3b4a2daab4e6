/*
 * Config that refreshes its view from an Item.
 */
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
	public interface IItemConfig
	{
		void UpdateView(Item item);
	}
}

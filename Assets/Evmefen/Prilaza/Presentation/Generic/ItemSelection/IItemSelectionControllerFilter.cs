/*
 * Filter that decides for each Item whether it is displayed.
 */
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
	public interface IItemSelectionControllerFilter
	{
		bool IsDisplayed(Item item);
	}
}

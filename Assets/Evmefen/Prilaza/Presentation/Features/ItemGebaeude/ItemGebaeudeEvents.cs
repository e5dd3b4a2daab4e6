/*
 * Item building events: upgrade button, item details, item interaction and claim.
 */
namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude
{
	public enum ItemGebaeudeEvents
	{
	    AufwertenButtonInteracted,
	    ShowItemDetails,
	    ItemInteracted,
	    ItemClaimed
    }
}

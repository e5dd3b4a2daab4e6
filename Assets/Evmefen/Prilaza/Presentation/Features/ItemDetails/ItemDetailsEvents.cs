/*
 * Item detail navigation, Next and Before, plus Use.
 */
namespace Evmefen.Prilaza.Presentation.Features.ItemDetails
{
	public enum ItemDetailsEvents
	{
	    Next,
	    Before,
        Use
    }
}

/*
 * Item gift events: None as the default 0, or Skip.
 */
namespace Evmefen.Prilaza.Presentation.Features.ItemGift
{
	public enum ItemGiftEvents
	{
		None, Skip
	}
}

/*
 * Badge for a shop container, or None for no badge.
 */
namespace Evmefen.Shared.Entities
{
	public enum IngameShopContainerBadge
	{
        None,
		BestValue,
		MostPopular,
		New
	}
}

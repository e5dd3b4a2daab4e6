/*
 * Where the shop opens: Top as the default 0, then Cash or Coins.
 */
namespace Evmefen.Prilaza.Presentation.Features.IngameShop
{
	public enum IngameShopStartPosition
	{
		Top, Cash, Coins
	}
}

/*
 * Lootbox events from None at 0: Serie and Gratis claims, Aufwerten, and view update.
 */
namespace Evmefen.Prilaza.Presentation.Features.TorserieLootbox
{
	public enum LootboxEvents
	{
		None, SerieClaimButtonPressed, GratisClaimButtonPressed, AufwertenInteracted, UpdateView
	}
}

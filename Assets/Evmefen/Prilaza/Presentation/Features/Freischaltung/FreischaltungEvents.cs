/*
 * Freischaltung events: the Freischalten action or a NotEnoughCash outcome.
 */
namespace Evmefen.Prilaza.Presentation.Features.Freischaltung
{
	public enum FreischaltungEvents
	{
		Freischalten,
		NotEnoughCash
	}
}

/*
 * Switches between upcoming and past own league matches.
 */
namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
	public enum MeineLigaSpieleEvents
	{
		ShowAnsteheneSpiele,
		ShowVergangeneSpiele
	}
}

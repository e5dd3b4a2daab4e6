/*
 * Localized title and text for a connection error.
 */
namespace Evmefen.Prilaza.Presentation.Loca
{
	public interface IConnectionErrorLocaProvider
	{
		string GetVerbindungsfehlerTitel();
		string GetVerbindungsfehlerText();
	}
}

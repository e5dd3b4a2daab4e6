/*
 * Returns the localized connection-error title and text, resolving ILoca through IoC on every call
 * and reading one fixed key for each.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class ConnectionErrorLocaProvider : IConnectionErrorLocaProvider
    {
        public string GetVerbindungsfehlerTitel()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_VERBINDUNGSFEHLER_");
        }

        public string GetVerbindungsfehlerText()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_VERBINDUNGSFEHLER_");
        }

    }
}

/*
 * Supplies the localized strings for the Kicker-Aufstellen title and its content messages. Each
 * method resolves ILoca through IoC on every call and returns the string stored under one fixed
 * key.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class AufstellungLocaProvider : IAufstellungLocaProvider
    {
        public string GetKickerAufstellenTitle()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_KICKER_AUFSTELLEN_");
        }

        public string GetKickerAufstellenFalschePos()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_AUFSTELLEN_FALSCHE_POS_");
        }

        public string GetKickerAufstellenSchonAufgestellt()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_AUFSTELLEN_SCHON_AUFGESTELLT_");
        }

        /// <summary>
        /// The combined case has its own key; nothing builds it from the two single texts.
        /// </summary>
        public string GetKickerAufstellenFalschePosAndSchonAufgestellt()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_KICKER_AUFSTELLEN_POS_UND_AUFGESTELLT_");
        }
    }
}

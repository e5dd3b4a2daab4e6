/*
 * Returns the texts for four button labels by asking the ILoca service, fetched from IoC on each
 * call, for one fixed key per button. No state is kept between calls.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class InterfaceButtonLocaProvider : IInterfaceButtonLocaProvider
    {
        public string GetOkButton()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_OK_");
        }

        public string GetCancelButton()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_ABBRECHEN_");
        }

        public string GetYesButton()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_JA_");
        }

        public string GetNoButton()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_NEIN_");
        }
    }
}

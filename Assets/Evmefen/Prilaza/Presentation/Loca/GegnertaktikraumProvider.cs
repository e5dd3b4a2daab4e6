/*
 * Formats two Gegnertaktikraum texts by wrapping an integer with ToIntLocaVar and passing it
 * alongside a fixed key to the ILoca service, which is resolved from IoC on every call.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class GegnertaktikraumProvider : IGegnertaktikraumProvider
    {
        public string GetGewonneneFriendlies(int gewonneneFriendlies)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TITLE_GEGNERTAKTIKRAUM_FRIENDLIES_", gewonneneFriendlies.ToIntLocaVar());
        }

        public string GetNextCost(int cost)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_BUTTON_GEGNERTAKTIKRAUM_NEXT_VALUE_", cost.ToIntLocaVar());
        }
    }
}

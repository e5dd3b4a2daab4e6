/*
 * Builds the cash tooltip and its headline. The current cash goes into the tooltip as a
 * number-group-separator var, so the var type decides how digits are grouped.
 */
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class ResourceLocaProvider : IResourceLocaProvider
    {
        public string GetCashTooltip(int currentCash)
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TOOLTIP_CASH_", currentCash.ToNumberGroupSeparatorLocaVar());
        }

        public string GetCashHeadline()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_TOOLTIP_HEADLINE_CASH_");
        }
    }
}

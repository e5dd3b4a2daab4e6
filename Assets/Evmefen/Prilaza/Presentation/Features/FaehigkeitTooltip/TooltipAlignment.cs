/*
 * Two tooltip placements, with Normal as the default value 0 and BottomUp as 1.
 */
namespace Evmefen.Prilaza.Presentation.Features.FaehigkeitTooltip
{
	public enum TooltipAlignment
	{
		Normal, BottomUp
	}
}

/*
 * Conversion popup outcome, completed or aborted, lower-case as declared.
 */
namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public enum GoldCashConversionEvent
	{
		completed,
		aborted
	}
}

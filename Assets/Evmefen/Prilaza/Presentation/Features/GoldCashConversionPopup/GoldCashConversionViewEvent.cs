/*
 * View-side signals, submited at 0 and aborted at 1, spelled as declared.
 */
namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public enum GoldCashConversionViewEvent
	{
		submited,
		aborted
	}
}

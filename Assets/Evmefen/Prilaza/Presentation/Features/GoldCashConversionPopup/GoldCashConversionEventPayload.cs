/*
 * Carries one GoldCashConversionEvent value, set in the constructor.
 */
namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public class GoldCashConversionEventPayload
	{
		public GoldCashConversionEvent Event;

		public GoldCashConversionEventPayload(GoldCashConversionEvent ev)
		{
			this.Event = ev;
		}
	}
}

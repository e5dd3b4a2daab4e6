/*
 * Data for the conversion popup: the cash needed, its gold price, and a sufficiency flag.
 */
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public class GoldCashConversionPopupModel
	{
		public Resource NeededCash { get; set; }

		public Resource PriceGold { get; set; }

		public bool HasEnoughResources { get; set; }
	}
}

/*
 * Opens the gold-to-cash popup: base setup first, then the view is filled from the model, then
 * shown.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public class GoldCashConversionPopupController : BaseController<GoldCashConversionPopupView>
	{
		public void Init(GoldCashConversionPopupModel model)
		{
			base.Init();
			view.Init(model);
			Show();
		}
	}
}

/*
 * Fills the conversion popup's two texts from the model's resource values, both formatted with
 * ToCashLocaVar, and turns the submit and abort buttons into view events.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Presentation;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup
{
	public class GoldCashConversionPopupView : BaseView
	{
		public Text NeededCashText;
		public Text PriceGoldText;
		public Button SubmitButton;
		public Button AbortButton;

		public void Init(GoldCashConversionPopupModel model)
		{
			NeededCashText.text = model.NeededCash.Value.ToCashLocaVar().GetValue();
			PriceGoldText.text = model.PriceGold.Value.ToCashLocaVar().GetValue();

			// Listeners are cleared before each is added, so calling Init again sends one
			// notification per click, not several.
			SubmitButton.onClick.RemoveAllListeners();
			SubmitButton.onClick.AddListener(() => EventSystem.Notify(GoldCashConversionViewEvent.submited));
			AbortButton.onClick.RemoveAllListeners();
			AbortButton.onClick.AddListener(() => EventSystem.Notify(GoldCashConversionViewEvent.aborted));
		}
	}
}

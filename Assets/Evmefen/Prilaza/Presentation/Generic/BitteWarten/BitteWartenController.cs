/*
 * Controls the BitteWarten view. Init and UpdateHint show a random hint from the HintModel. Show
 * always hides the background before showing the view, and only ShowBackground turns it on.
 */
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Generic.BitteWarten
{
	public class BitteWartenController : BaseController<BitteWartenView>
	{
		public void Init(HintModel hintModel)
		{
			base.Init();
			this.UpdateHint(hintModel);
		}

		public void UpdateHint(HintModel hintModel)
		{
			this.view.SetHint(hintModel.GetRandomHint());
		}

		public override void Show()
		{
			this.view.SetBackgroundActive(false);
			base.Show();
		}

		public void ShowBackground()
		{
			this.view.SetBackgroundActive(true);
		}
	}
}

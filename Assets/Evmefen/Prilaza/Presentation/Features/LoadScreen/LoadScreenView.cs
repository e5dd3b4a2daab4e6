/*
 * Shows load progress as bar fill and whole percent, a localized hint, and switches the shine
 * object.
 */
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.LoadScreen
{
	public class LoadScreenView : BaseView
	{
		public Image LoadingBar;
		public Text PercentageText;
		public Text HintText;
		public GameObject Shine;

		public void SetProgress(float progress)
		{
			this.LoadingBar.fillAmount = progress;
			// Floored, so progress 0.999 shows "99%" and only 1 shows "100%".
			this.PercentageText.text = Mathf.FloorToInt(progress * 100) + "%";
		}

		public void SetHint(string hint)
		{
			this.HintText.text = IoC.Get<ILoca>().Get(hint);
		}

		public void SetShineActive(bool active)
		{
			this.Shine.SetActive(active);
		}
	}
}

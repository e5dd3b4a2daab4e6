/*
 * Shows a hint with a separately toggled background. A null or empty hint key sets the text to
 * empty instead of being looked up through ILoca.
 */
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.BitteWarten
{
	public class BitteWartenView : BaseView
	{
		public GameObject Background;
		public Text HintText;

		public void SetHint(string hint)
		{
			this.HintText.text = string.IsNullOrEmpty(hint) ? string.Empty : IoC.Get<ILoca>().Get(hint);
		}

		public void SetBackgroundActive(bool active)
		{
			this.Background.SetActive(active);
		}
	}
}

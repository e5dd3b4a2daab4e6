/*
 * Holds the tooltip's text fields and arrow images, forwards clicks to an optional callback, and
 * shows either the top or the bottom image.
 */
namespace Evmefen.Prilaza.Presentation
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	public class TutorialToolTipView : MonoBehaviour
	{
		public Text Header;
		public Text Content;
		public Text ContinueLabel;

		public Action OnClickCallback;

		public GameObject TopImage;
		public GameObject BottomImage;

		public void OnToolTipClick()
		{
			if(OnClickCallback != null)
			{
				OnClickCallback();
			}
		}

		public void ShowEitherTopOrBottom(bool topOrBottom)
		{
			TopImage.SetActive(topOrBottom);
			BottomImage.SetActive(!topOrBottom);
		}
	}
}

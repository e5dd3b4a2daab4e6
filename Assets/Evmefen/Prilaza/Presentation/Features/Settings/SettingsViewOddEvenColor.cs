/*
 * Colours a settings row's Image once at Start by its position among its siblings, alternating the
 * ColorProvider's bright and dark colours.
 */
using Evmefen.Prilaza.Presentation.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Settings
{
	public class SettingsViewOddEvenColor : MonoBehaviour
	{
		void Start ()
		{
            int siblingIndex = transform.GetSiblingIndex();
            // isOdd is true for sibling indices 0, 2 and 4, which get the bright colour; 1, 3 and
            // 5 get the dark one.
            bool isOdd = siblingIndex % 2 == 0 || siblingIndex == 0;
            var color = !isOdd ? SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzDark : SingletonMonoBehaviour<ColorProvider>.Instance.LigaTabelleErhaltplatzBright;

			// Needs an Image component on the same GameObject.
			GetComponent<Image>().color = color;
        }
    }
}

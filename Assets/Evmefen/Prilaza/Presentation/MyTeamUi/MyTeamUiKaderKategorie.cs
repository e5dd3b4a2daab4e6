/*
 * Header for one squad category. Init tints KategorieImage via SetRgb with the ColorProvider
 * colour for that category and fills DisplayText with its name, passing true just as the strength
 * view does for its long labels.
 */
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiKaderKategorie : MonoBehaviour
    {
        public Text DisplayText;
        public Image KategorieImage;

        public void Init(Mannschaftsteil mannschaftsteil)
        {
            KategorieImage.color = KategorieImage.color.SetRgb(SingletonMonoBehaviour<ColorProvider>.Instance.GetMannschaftsteilColor(mannschaftsteil, false));
            DisplayText.text = new Loca.FussballspielerLocaProvider().GetMannschaftsteil(mannschaftsteil, true);
        }
    }
}

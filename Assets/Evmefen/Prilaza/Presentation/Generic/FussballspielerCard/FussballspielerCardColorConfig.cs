/*
 * Tints every image in CardImages with the background colour that ColorProvider returns for the
 * player's talent level, so all listed card parts share one colour.
 */
using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCardColorConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Image[] CardImages;

        public void Init(Fussballspieler fussballspieler)
        {
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetFussballspielerBackgroundColor(fussballspieler.Talent);
            foreach (var cardImage in CardImages)
            {
                cardImage.color = color;
            }
        }
    }
}

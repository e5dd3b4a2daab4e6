using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    /// <summary>
    /// Colours its images in the colour of a player's talent.
    /// </summary>
    public class GenericRarityImageConfig : MonoBehaviour
    {
        public Image[] Images;

        /// <summary>
        /// Every image gets the same talent colour; an empty array changes nothing.
        /// </summary>
        public void Init(Fussballspieler fussballspieler)
        {
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetTalent(fussballspieler.Talent);
            foreach (var image in Images)
            {
                image.color = color;
            }
        }
    }
}

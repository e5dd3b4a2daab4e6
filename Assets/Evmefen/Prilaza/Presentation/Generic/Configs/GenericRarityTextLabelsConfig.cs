using Evmefen.Shared.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    /// <summary>
    /// Colours its text labels in the colour of a player's talent.
    /// </summary>
    public class GenericRarityTextLabelsConfig : MonoBehaviour
    {
        public Text[] Labels;

        /// <summary>
        /// Every label gets the same talent colour; an empty array changes nothing.
        /// </summary>
        public void Init(Fussballspieler fussballspieler)
        {
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetTalent(fussballspieler.Talent);
            foreach (var label in Labels)
            {
                label.color = color;
            }
        }
    }
}

using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    /// <summary>
    /// Colours its graphics in the colour of the rarity set in the scene.
    /// </summary>
    public class GenericRarityColorConfig : MonoBehaviour
    {
        public Raritaetsstufe Raritaet;
        public MaskableGraphic[] Graphics;

        /// <summary>
        /// Reads the colour once and applies it to every graphic; call this again after changing
        /// Raritaet.
        /// </summary>
        public void UpdateView()
        {
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(Raritaet, false);
            foreach (var graphic in Graphics)
            {
                graphic.color = color;
            }
        }
    }
}

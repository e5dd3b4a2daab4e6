/*
 * Shows an item as enabled or disabled by recolouring two lists of UI graphics: gray at half alpha
 * when disabled, white at full alpha when enabled.
 */
using Evmefen.Prilaza.Presentation.Generic.Configs;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Framework.Platform.Extensions;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class ItemDisabledConfig : MonoBehaviour {
        public List<MaskableGraphic> SetAlphaGraphics;

        public List<MaskableGraphic> SetColorGraphics;

        private float alphaWhenDisabled = .5f;
        private float alphaWhenEnabled = 1f;

        public void Init(bool isDisabled) {
            if (isDisabled) {
                this.SetVisualState(Color.gray, alphaWhenDisabled);
            }
            else {
                this.SetVisualState(Color.white, alphaWhenEnabled);
            }
        }

        /// <summary>
        /// Graphics in the colour list take the whole colour. Graphics in the alpha list keep their
        /// RGB and change only alpha. A graphic in both lists ends with the given colour and alpha,
        /// because the alpha loop runs second.
        /// </summary>
        private void SetVisualState(Color color, float alpha) {
            foreach (var graphic in this.SetColorGraphics) {
                graphic.color = color;
            }

            foreach (var graphic in this.SetAlphaGraphics) {
                graphic.color = graphic.color.SetAlpha(alpha);
            }
        }
    }
}

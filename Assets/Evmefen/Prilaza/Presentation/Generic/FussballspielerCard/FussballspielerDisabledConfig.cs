/*
 * Styles a player card as enabled or disabled and flags low Frische. Init asks the disabled entity
 * two things. Whether the candidate is disabled decides the tint and fade of the listed graphics.
 * Whether it has enough Frische drives the optional status icon and, when it falls short, the
 * highlight config.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Framework.Platform.Extensions;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerDisabledConfig : MonoBehaviour
    {
        public List<MaskableGraphic> SetAlphaGraphics;
        public List<MaskableGraphic> SetColorGraphics;
        public Color DisabledColor = Color.gray;
        public float AlphaWhenDisabled = 0.5f;
        /// <summary>
        /// Alpha restored on enabled graphics; it is private, so only the disabled alpha can be set
        /// from outside.
        /// </summary>
        private float alphaWhenEnabled = 1.0f;

        public FussballspielerDisabledHighlightConfig FrischeHighlightConfig;
        public FussballspielerFrischeStatusIconConfig FussballspielerFrischeStatusIconConfig;

        public void Init(FussballspielerCandidate fussballspieler, IFussballspielerDisabled disabledEntity)
        {
            SetVisualState(!disabledEntity.IsDisabled(fussballspieler));

            bool fussballspielerHasEnoughFrische = disabledEntity.HasEnoughFrische(fussballspieler);
            if (FussballspielerFrischeStatusIconConfig != null)
            {
                FussballspielerFrischeStatusIconConfig.Init(fussballspielerHasEnoughFrische);
            }
            // Only the low-Frische case touches the highlight, and nothing here undoes it when
            // Frische is enough.
            if (!fussballspielerHasEnoughFrische)
            {
                FrischeHighlightConfig.Init();
            }
        }

        private void SetVisualState(bool isEnabled)
        {
            SetColorGraphics.ForEach(x => x.color = isEnabled ? Color.white : DisabledColor);
            // Only the alpha channel changes here, so these graphics keep their own RGB; with the
            // defaults a disabled graphic goes to alpha 0.5.
            SetAlphaGraphics.ForEach(x => x.color = x.color.SetAlpha(isEnabled ? alphaWhenEnabled : AlphaWhenDisabled));
        }
    }
}

using System.Collections.Generic;
using Evmefen.Framework.Platform.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    /// <summary>
    /// Ensures a Button exists, so the lazy getter below finds one.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class ButtonStateView : MonoBehaviour
    {
        Button button;
        public Sprite ActiveSprite;
        public Sprite InactiveSprite;
        public Selectable.Transition ActiveTransition;
        public Selectable.Transition InactiveTransition;
        public Color EnabledBgColor = Color.white;
        public bool UseDisabledColor;
        public Color DisabledBgColor;
        public Color DisabledTextColor = Color.black;
        public Color EnabledTextColor = Color.white;
        public List<Image> ChildImages;
        private List<Outline> outlines;

        private Button Button
        {
            get
            {
                if(button == null)
                {
                    button = GetComponent<Button>();
                }

                return button;
            }
        }

        /// <summary>
        /// Collected once on first use. Outlines added later are not picked up.
        /// </summary>
        private List<Outline> Outlines
        {
            get
            {
                if (outlines == null)
                {
                    outlines = new List<Outline>(Button.GetComponentsInChildren<Outline>());
                }

                return outlines;
            }
        }

        /// <summary>
        /// Must be called after changing interactable, because nothing here reacts to that on its
        /// own.
        /// </summary>
        public void UpdateView()
        {
            if (Button == null)
            {
                return;
            }

            var interactible = Button.interactable;
            // Without UseDisabledColor, disabled buttons keep the enabled background colour.
            if (!interactible && UseDisabledColor)
            {
                ChildImages.ForEach(x => x.color = DisabledBgColor);
            }
            else
            {
                ChildImages.ForEach(x => x.color = EnabledBgColor);
            }

            Outlines.ForEach(x => x.enabled = interactible);

            Button.image.sprite = interactible ? (ActiveSprite) : (InactiveSprite);
            Button.transition = interactible ? (ActiveTransition) : (InactiveTransition);
            SetTextColors(Button);
        }

        private void SetTextColors(Button btn)
        {
            // The colour is applied to every Text below the button, including nested ones.
            var color = btn.interactable ? EnabledTextColor : DisabledTextColor;

            foreach (var text in btn.GetComponentsInChildren<Text>())
            {
                text.color = text.color.SetRgb(color);
            }
        }
    }
}

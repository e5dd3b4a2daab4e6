/*
 * Shows the birthday panel: an age heading, the time until the next birthday, and then either a
 * career-end note or the freshness bonus of the next birthday, coloured by its sign. The layout's
 * bottom padding depends on whether a bonus box is shown. OpenView and CloseView only toggle this
 * GameObject.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using System;
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Platform.Loca;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using Evmefen.Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;
    using UnityEngine.UI.Extensions;

    public class FussballspielerGeburtstagDataView : MonoBehaviour
    {
        public Text SpielerAlterText;
        public Text SpielerHatGeburtstagIn;
        public Text GeburtstagInText;
        public Text FrischeBonusLabel;
        public GameObject FrischeRahmen;
        public Text KarriereEndeText;

        public GameObject PaddingSpacer;
        public VerticalLayoutGroup LayoutGroup;

        /// <summary>
        /// Bottom padding of the layout group: 34 when the bonus box is shown, 20 when only text is
        /// shown.
        /// </summary>
        private int paddingBox = 34;
        private int paddingText = 20;

        public void UpdateView(FussballspielerCandidate fussballspieler)
        {
            var textAlter = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_TOOLTIP_HEAD_");
            string textGeburtstagIn;
            TimeSpan timeToNextBirthday = fussballspieler.TimeToNextBirthday;

            this.SpielerHatGeburtstagIn.text = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_HATGEBURTSTAGIN_");

            this.SpielerAlterText.text = textAlter;

            textGeburtstagIn = timeToNextBirthday.TotalSeconds.ToTimeLocaVar().GetValue();

            this.GeburtstagInText.text = textGeburtstagIn;

            var frischeBonus = fussballspieler.NextBonusFrische;
            var frischeBoniBool = frischeBonus != 0;

            // The padding is set before the career-end check, so it also applies when the early
            // return below is taken.
            this.LayoutGroup.padding.bottom = frischeBoniBool ? paddingBox : paddingText;

            // Any of the three career-end flags replaces the bonus box with the career-end note
            // and skips the bonus label entirely.
            if (fussballspieler.IsKarriereEnde || fussballspieler.IsLastRegularYear || fussballspieler.IsLastYearWithKarriereVerlaengern)
            {
                this.FrischeRahmen.SetActive(false);
                this.KarriereEndeText.gameObject.SetActive(true);
                this.KarriereEndeText.text = IoC.Get<ILoca>().Get("_SPIELERALTERUNG_FUSSBALLSPIELER_BESCHLUSSKARRIEREENDE_");
                this.PaddingSpacer.SetActive(true);

                return;
            }

            this.KarriereEndeText.gameObject.SetActive(false);

            this.FrischeBonusLabel.text = frischeBonus.ToSignWithNumberLocaVar().GetValue();
            // The three colours are used by index: 0 for the text, 1 for the NicerOutline effect
            // and 2 for the Shadow effect.
            var bonusAndTextColor = this.BonusFrischeToTextColor(frischeBonus);
            this.FrischeBonusLabel.color = bonusAndTextColor[0];
            this.FrischeBonusLabel.GetComponent<NicerOutline>().m_EffectColor = bonusAndTextColor[1];
            this.FrischeBonusLabel.GetComponent<Shadow>().effectColor = bonusAndTextColor[2];

            // The label is filled even for a bonus of zero, but then the frame and spacer stay
            // hidden, so it is not visible inside the box.
            this.FrischeRahmen.SetActive(frischeBoniBool);
            this.PaddingSpacer.SetActive(frischeBoniBool);
        }

        public void OpenView()
        {
            this.gameObject.SetActive(true);
        }

        public void CloseView()
        {
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Picks the colour set by sign: negative gives the malus set, positive gives the buffed
        /// set, and zero gives the normal text and shadow with the GreyCard outline.
        /// </summary>
        private Color[] BonusFrischeToTextColor(int frische)
        {
            Color[] myDefaultColor = { ColorProvider.Instance.SpielberichtNormalText, ColorProvider.Instance.GreyCard, ColorProvider.Instance.SpielberichtNormalShadow };

            if (frische < 0)
            {
				return new Color[]{ ColorProvider.Instance.SpielberichtMalusText, ColorProvider.Instance.SpielberichtMalusOutline, ColorProvider.Instance.SpielberichtMalusShadow };
            }
            else if (frische > 0)
            {
				return new Color[]{ ColorProvider.Instance.SpielberichtBuffedText, ColorProvider.Instance.SpielberichtBuffedOutline, ColorProvider.Instance.SpielberichtBuffedShadow };
            }
            return myDefaultColor;
        }
    }
}

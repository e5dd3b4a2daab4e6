/*
 * Picks a card frame sprite and tint from the player's talent level. The three lower levels use
 * the common frame and SehrGross and Riesig use the uncommon one. Any other value logs an error
 * and falls back to the common frame. The frame and, when assigned, the background both take
 * ColorProvider's talent colour.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCardTalentrahmenConfig : MonoBehaviour, IFussballspielerConfig
    {
        public Sprite CardFrameCommon;
        public Sprite CardFrameUncommon;

        public Image CardFrame;
        public Image CardBackground;

        public void Init(Fussballspieler fussballspieler)
        {
            switch(fussballspieler.Talent)
            {
                case FussballspielerTalentStufe.Wenig:
                case FussballspielerTalentStufe.Mittel:
                case FussballspielerTalentStufe.Gross:
                    CardFrame.sprite = CardFrameCommon;
                    break;
                case FussballspielerTalentStufe.SehrGross:
                case FussballspielerTalentStufe.Riesig:
                    CardFrame.sprite = CardFrameUncommon;
                    break;
                default:
                    Debug.LogError($"The talentstufe: {fussballspieler.Talent} doenst exists for this configuration");
                    CardFrame.sprite = CardFrameCommon;
                    break;
            }

            var talentColor = SingletonMonoBehaviour<ColorProvider>.Instance.GetTalent(fussballspieler.Talent);
            CardFrame.color = talentColor;

            if (CardBackground != null)
            {
                CardBackground.color = talentColor;
            }
        }
    }
}

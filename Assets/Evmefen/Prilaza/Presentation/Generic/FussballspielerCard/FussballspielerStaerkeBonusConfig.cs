/*
 * Shows a candidate's strength bonus as signed text on a background, hidden at zero and using the
 * positive or negative sprite otherwise.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerStaerkeBonusConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public Sprite BackgroundPositive;
        public Sprite BackgroundNegative;
        public Text Bonus;
        public Image Background;

        public void Init(FussballspielerCandidate fussballspieler)
        {
            if (fussballspieler.StaerkeBonus == 0)
            {
                Background.gameObject.SetActive(false);
            }
            else
            {
                Background.gameObject.SetActive(true);
                Background.sprite = fussballspieler.StaerkeBonus > 0 ? BackgroundPositive : BackgroundNegative;
                // A bonus of 3 is formatted by ToSignWithNumberLocaVar with its sign; at zero this
                // line is skipped and the old text stays behind the hidden background.
                Bonus.text = fussballspieler.StaerkeBonus.ToSignWithNumberLocaVar().GetValue();
            }
        }
    }
}

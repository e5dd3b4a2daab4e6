/*
 * Shows one effect row of a tactic: an icon, a position name and a value formatted by
 * ToSignWithNumberLocaVar instead of plain ToString.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class TaktikEffectView : MonoBehaviour
    {
        public Image PositionIcon;
        public Text PositionName;
        public Text EffectValue;

        public void Init(Sprite icon, string positionName, int effectValue)
        {
            PositionIcon.sprite = icon;
            PositionName.text = positionName;
            EffectValue.text = effectValue.ToSignWithNumberLocaVar().GetValue();
        }
    }
}

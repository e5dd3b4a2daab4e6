/*
 * Shows a player's total strength and colours it red if the position malus or the buff total is
 * negative, green if buffs are positive, and white otherwise.
 */
using Evmefen.Prilaza.Presentation.MyTeamUi;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerBuffedStaerkeConfig : MonoBehaviour, IFussballspielerBuffedStaerkeConfig
    {
        public Text SpielerStaerkeText;

        public void Init(MyTeamUiSpielerstaerkeData data)
        {
            SpielerStaerkeText.text = data.TotalStaerke.ToString();
            // Red takes precedence over green, so buffs of 3 with a malus of -1 still show red.
            if (data.FalschePositionMalus < 0 || data.BuffsStaerke < 0)
            {
                SpielerStaerkeText.color = SingletonMonoBehaviour<ColorProvider>.Instance.SpielerStaerkeRed;
            }
            else if (data.BuffsStaerke > 0)
            {
                SpielerStaerkeText.color = SingletonMonoBehaviour<ColorProvider>.Instance.SpielerStaerkeGreen;
            }
            else
            {
                SpielerStaerkeText.color = Color.white;
            }
        }
    }
}

/*
 * Writes each team section's strength into that section's text and colours it by bonus or malus;
 * the combined total is shown only if its text is assigned.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiEnemyMannschaftstaerkeView : MonoBehaviour
    {
        public Text MannschaftsTeilStaerkeTor;
        public Text MannschaftsTeilStaerkeAbwehr;
        public Text MannschaftsTeilStaerkeMittelfeld;
        public Text MannschaftsTeilStaerkeSturm;
        public Text CombinedStrengthText;

        public void DisplayStaerke(MyTeamUiMannschaftsstaerkeMannschaftsteilData data)
        {
            // Null entries are logged and skipped, so the remaining sections still display.
            if (data == null)
            {
                Debug.LogError("data is null");
                return;
            }

            Text mannschaftsteilStaerke = null;
            switch (data.Mannschaftsteil)
            {
                case Shared.Enums.Mannschaftsteil.Tor:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeTor;
                    break;
                case Shared.Enums.Mannschaftsteil.Abwehr:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeAbwehr;
                    break;
                case Shared.Enums.Mannschaftsteil.Mittelfeld:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeMittelfeld;
                    break;
                case Shared.Enums.Mannschaftsteil.Sturm:
                    mannschaftsteilStaerke = MannschaftsTeilStaerkeSturm;
                    break;
            }

            // A section outside the four cases leaves no target text, so it is logged and skipped
            // instead of throwing.
            if (mannschaftsteilStaerke == null)
            {
                Debug.LogError("mannschaftsteilStaerke is null");
                return;
            }

            // The strength is formatted through the integer loca variable, unlike the combined
            // total, which uses plain ToString.
            mannschaftsteilStaerke.text = data.TotalStaerke.ToIntLocaVar().GetValue();

            var color = Color.white;
            // A malus takes precedence: with both flags set the text turns red, and with neither
            // it stays white.
            if (data.HasMalus)
            {
                color = ColorProvider.Instance.SpielerStaerkeRed;
            }
            else if (data.HasBonus)
            {
                color = ColorProvider.Instance.GreenCard;
            }

            mannschaftsteilStaerke.color = color;
        }

        public void DisplayCombinedStrength(int combinedStrength)
        {
            // The combined text is optional, so an unassigned field skips silently, whereas
            // section texts with no target are logged.
            if(CombinedStrengthText == null)
                return;

            CombinedStrengthText.text = combinedStrength.ToString();
        }
    }
}

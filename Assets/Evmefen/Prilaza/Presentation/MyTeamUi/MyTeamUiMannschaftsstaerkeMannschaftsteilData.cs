/*
 * Per-category record of total strength and bonus/malus flags.
 * MyTeamUiMannschaftstaerkeView.DisplayStaerke reads it and checks the malus before the bonus.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiMannschaftsstaerkeMannschaftsteilData
    {
        public Mannschaftsteil Mannschaftsteil;
        public bool HasBonus;
        public bool HasMalus;
        public int TotalStaerke;

        public MyTeamUiMannschaftsstaerkeMannschaftsteilData(Mannschaftsteil mannschaftsteil, bool hasBonus, bool hasMalus, int totalStaerke)
        {
            HasBonus = hasBonus;
            HasMalus = hasMalus;
            Mannschaftsteil = mannschaftsteil;
            TotalStaerke = totalStaerke;
        }
    }
}

/*
 * Holds the per-category strength records and sums them. GetCombinedStrength adds every
 * TotalStaerke, so totals of 12, 30, 25 and 18 give 85, and an empty list gives 0.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiMannschaftsstaerkeModel
    {
        public List<MyTeamUiMannschaftsstaerkeMannschaftsteilData> Mannschaftsteile;

        public MyTeamUiMannschaftsstaerkeModel()
        {
            Mannschaftsteile = new List<MyTeamUiMannschaftsstaerkeMannschaftsteilData>();
        }

        public int GetCombinedStrength()
        {
            var combinedStrength = 0;
            foreach (var mannschaftsteil in Mannschaftsteile)
            {
                combinedStrength += mannschaftsteil.TotalStaerke;
            }
            return combinedStrength;
        }
    }
}

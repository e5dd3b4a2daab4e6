/*
 * Displays an opponent's team strength. Init and UpdateStaerken do the same thing: every section
 * entry of the model goes to the view, followed by the model's combined strength.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiEnemyMannschaftstaerkeController : MonoBehaviour
    {
        public MyTeamUiEnemyMannschaftstaerkeView MannschaftstaerkeView;

        public void Init(MyTeamUiMannschaftsstaerkeModel model)
        {
            UpdateStaerken(model);
        }

        public void UpdateStaerken(MyTeamUiMannschaftsstaerkeModel model)
        {
            foreach (var data in model.Mannschaftsteile)
            {
                MannschaftstaerkeView.DisplayStaerke(data);
            }

            MannschaftstaerkeView.DisplayCombinedStrength(model.GetCombinedStrength());
        }
    }
}

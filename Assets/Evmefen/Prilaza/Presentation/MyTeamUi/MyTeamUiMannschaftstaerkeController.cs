/*
 * Drives the Mannschaftsstaerke panel. Init sets the Vereinsname, shows the strength of each
 * Mannschaftsteil and the combined strength, and only then sets IsInitialized on the view.
 * UpdateStaerken can be called again to redraw from a new model. The remaining methods show or
 * hide the panel and move or hide the Mannschaftsteil highlight on the view.
 */
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiMannschaftstaerkeController : MonoBehaviour
    {
        public MyTeamUiMannschaftstaerkeView MannschaftstaerkeView;

        public void Init(string vereinsname, MyTeamUiMannschaftsstaerkeModel model, string spielsystemName)
        {
            MannschaftstaerkeView.Init(vereinsname);
            UpdateStaerken(model, spielsystemName);
            MannschaftstaerkeView.IsInitialized = true;
        }

        public void UpdateStaerken(MyTeamUiMannschaftsstaerkeModel model, string spielsystemName)
        {
            foreach (var data in model.Mannschaftsteile)
            {
                MannschaftstaerkeView.DisplayStaerke(data);
            }

            MannschaftstaerkeView.DisplayCombinedStrength(model.GetCombinedStrength());
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void HideHighlight()
        {
            MannschaftstaerkeView.HideHighlight();
        }

        public void MoveMannschaftsteilHighlight(Mannschaftsteil mannschaftsteil)
        {
            MannschaftstaerkeView.SetMannschaftsteilHighlight(mannschaftsteil);
        }
    }
}

/*
 * Sets up and controls the pre-match panel, a TabController over SpielStartenView. Init sets up
 * the base tab controller and hands the model, league info and weltpokalStufeId to the info
 * controller. It then fills the per-player XP, freshness cost and spectator income labels, sets
 * the header to the club name and opens the first tab. The other methods show fly-up text, switch
 * tabs through their Toggles and show or hide the general info block.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class SpielStartenController : TabController<SpielStartenView>
    {
        public MyTeamUiAufstellungController AufstellungController;
        public MyTeamUiMannschaftstaerkeController MannschaftsStaerkeController;
        public MyTeamUiEnemyMannschaftstaerkeController EnemyMannschaftstaerkeController;
        public MyTeamUiSpielerstaerkeController SpielerstaerkeController;
        public TaktikController DefensivTaktikController;
        public TaktikController OffensivTaktikController;
        public FlyUpView FlyOutText;
        public SpielStartenEnemyController EnemyController;
        public SpielStartenSpielInfoController SpielInfoController;

        public GameObject GeneralInfo;
        public Text XpProSpielerLabel;
        public Text FrischeProSpielerLabel;
        public Text ZuschauereinnahmenLabel;
        public Text HeaderLabel;

        public Toggle MyTeamTab;
        public Toggle GegnerTab;
        public SpielStartenButtonView SpielStartenButton;
        public SpielStartenNotificationView NotificationView;

        public void Init(SpielStartenModel model, int frischeKostenProSpiel, int xpProSpiel, int zuschauerEinnahmen, SpielStartenLigaInfo ligaInfo, int weltpokalStufeId)
        {
            // The base initialisation runs before any tab is shown by ShowTab(0) at the end.
            base.Init();
            SpielInfoController.Init(model, ligaInfo, weltpokalStufeId);
            
            XpProSpielerLabel.text = xpProSpiel.ToString();
            // The cost is negated before formatting, so a cost of 5 is passed as -5 to the
            // sign-formatting loca var.
            FrischeProSpielerLabel.text = (-frischeKostenProSpiel).ToSignWithNumberLocaVar().GetValue();
            ZuschauereinnahmenLabel.text = zuschauerEinnahmen.ToString();

            SetHeaderLabel(model.ClubName);

            // Set before ShowTab(0) so the first tab shown already uses the canvas-group setting.
            useCanvasGroupToDeactivate = true;
            ShowTab(0);
        }

        public void ShowFlyUpText(string text)
        {
            // The label is activated and given its text before SpawnFlyUpText runs.
            FlyOutText.FlyUpText.gameObject.SetActive(true);
            FlyOutText.FlyUpText.text = text;
            FlyOutText.SpawnFlyUpText();
        }

        public void SelectMyTeamTab()
        {
            // Setting isOn on a Unity Toggle raises its onValueChanged when the value changes, so
            // listeners switch the tab as if it had been clicked.
            MyTeamTab.isOn = true;
        }

        public void SelectGegnerTab()
        {
            GegnerTab.isOn = true;
        }

        public void SetHeaderLabel(string text)
        {
            HeaderLabel.text = text;
        }

        public void ShowGeneralInformation()
        {
            GeneralInfo.SetActive(true);
        }

        public void HideGeneralInformation()
        {
            GeneralInfo.SetActive(false);
        }
    }
}

/*
 * Tab controller for the team screen that exposes its four sub-controllers for wiring. Init runs
 * the base setup first, then passes the club name to the view, then makes deactivation go through
 * the canvas group.
 */
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiController : TabController<MyTeamUiView>
    {
        public MyTeamUiKaderController KaderController;
        public MyTeamUiAufstellungController AufstellungController;
        public MyTeamUiMannschaftstaerkeController MannschaftsStaerkeController;
        public MyTeamUiSpielerstaerkeController SpielerstaerkeController;

        public void Init(string vereinsname)
        {
            base.Init();
            view.Init(vereinsname);
            useCanvasGroupToDeactivate = true;
        }
    }
}

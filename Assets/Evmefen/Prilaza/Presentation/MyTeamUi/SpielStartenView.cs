/*
 * Turns the pre-match screen's button presses into events on the shared event system. The three
 * tab buttons send a SpielStartenState value, while starting the match and choosing the opponent
 * strength send SpielStartenEvents values. The view keeps no state of its own.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class SpielStartenView : BaseView
    {
        public void SelectOverviewTab()
        {
            IoC.Get<IEventSystem>().Notify(SpielStartenState.Overview);
        }

        public void SelectMyTeamTab()
        {
            IoC.Get<IEventSystem>().Notify(SpielStartenState.MyTeam);
        }

        public void SelectEnemyTab()
        {
            IoC.Get<IEventSystem>().Notify(SpielStartenState.Enemy);
        }

        public void StartMatch()
        {
            IoC.Get<IEventSystem>().Notify(SpielStartenEvents.StartMatch);
        }

        public void GegnerStaerkeSelected()
        {
            IoC.Get<IEventSystem>().Notify(SpielStartenEvents.GegnerStaerkeSelected);
        }
    }
}

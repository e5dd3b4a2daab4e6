/*
 * Root view of the team screen: shows the club name if a label is assigned, and its tab handlers
 * post a MyTeamUiState value through the event system.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiView : BaseView
    {
        public Text Vereinsname;

        public void Init(string vereinsname)
        {
            // The label field is optional; without it the name is not shown.
            if (Vereinsname != null)
            {
                Vereinsname.text = vereinsname;
            }
        }

        public void SelectKaderTab()
        {
            IEventSystem eventSystem = IoC.Get<IEventSystem>();
            eventSystem.Notify(MyTeamUiState.Kader);
        }

        public void SelectAufstellungTab()
        {
            IEventSystem eventSystem = IoC.Get<IEventSystem>();
            eventSystem.Notify(MyTeamUiState.Aufstellung);
        }
    }
}

/*
 * Listens for tab header events and passes each event's tab number to the controller's ShowTab,
 * returning true for every such event.
 */
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;

namespace Evmefen.Framework.Application
{
    public abstract class TabWorkflow<TController> : ControllerWorkflow<TController>, IListenerEventPayload<TabHeaderItemViewEvent> where TController : UnityEngine.MonoBehaviour, ITabController
    {
        public bool IsHandled(TabHeaderItemViewEvent eventPayload)
        {
            this.Controller.ShowTab(eventPayload.TabNumber);
            return true;
        }
    }
}

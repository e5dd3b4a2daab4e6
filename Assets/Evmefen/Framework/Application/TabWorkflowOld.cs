/*
 * Passes the tab number from a tab header event to the controller's ShowTab and always reports the
 * event as handled.
 */
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Framework.Application
{
    public abstract class TabWorkflowOld<TController> : ControllerWorkflow<TController>,
        IListenerEventPayload<TabHeaderItemViewEvent> where TController : MonoBehaviour, ITabController
    {
        public bool IsHandled(TabHeaderItemViewEvent eventPayload)
        {
            Controller.ShowTab(eventPayload.TabNumber);

            return true;
        }
    }
}

/*
 * Coordinates a tabbed controller whose sub-workflows are the tab pages. Each sub-workflow gets
 * its index and the total count. When the workflow is shown it switches to the start tab. A
 * TabEventPayload also switches tabs through SwitchToTab, which deactivates every other tab page
 * and activates and refreshes the chosen one.
 */
using System;
using System.Collections.Generic;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Framework.Application.Tabs
{
    public abstract class TabWorkflow<TController> : ControllerWorkflow<TController>, ITabWorkflow,
        IListenerEventPayload<TabEventPayload> where TController : MonoBehaviour, ITabController
    {
        protected int startTabIndex;

        protected TabWorkflow(int startTabIndex)
        {
            this.startTabIndex = startTabIndex;
            // Subscribing in the constructor makes each show select the start tab.
            OnShowCallback += Base_OnShowCallback;
        }

        public bool IsHandled(TabEventPayload eventPayload)
        {
            return SwitchToTab(eventPayload.TabIndex);
        }

        public bool SwitchToTab(int index)
        {
            // The range check is against all sub-workflows, including ones that are not tab pages;
            // with three sub-workflows, 3 or -1 logs an error and leaves the current tab
            // unchanged.
            if (index >= SubWorkflowList.Count || index < 0)
            {
                Debug.LogError("Index out of Range. Not switching Tabs");
                return false;
            }

            for (int i = 0; i < SubWorkflowList.Count; i++)
            {
                // Sub-workflows that are not tab pages are skipped but still take an index, so tab
                // indices match sub-workflow positions.
                var tabItemWorkflow = SubWorkflowList[i] as ITabItemWorkflow;
                if (tabItemWorkflow == null)
                {
                    continue;
                }
                if (i != index)
                {
                    tabItemWorkflow.SetActive(false);
                }
                else
                {
                    // Only the chosen tab is refreshed; for index 1 of three, tabs 0 and 2 are
                    // deactivated and tab 1 is activated and then updated.
                    tabItemWorkflow.SetActive(true);
                    tabItemWorkflow.Update();
                }
            }

            return true;
        }

        protected override void SetupSubWorkflowData(List<ISubWorkflow> subworkflows)
        {
            base.SetupSubWorkflowData(subworkflows);

            for (int i = 0; i < subworkflows.Count; i++)
            {
                var tabItemWorkflow = subworkflows[i] as ITabItemWorkflow;
                if(tabItemWorkflow == null)
                {
                    continue;
                }

                // The index counts every sub-workflow, so it lines up with the index SwitchToTab
                // uses; the second of four gets (1, 4).
                var itemData = new TabItemData(i, subworkflows.Count);
                tabItemWorkflow.TabItemData = itemData;

            }
        }


        private void Base_OnShowCallback()
        {
            SwitchToTab(startTabIndex);

        }
    }
}

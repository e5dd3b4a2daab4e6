/*
 * Base for a tab page sub-workflow. SetActive shows or hides the controller and calls the
 * Activated or Deactivated hook, and SetupData hands the tab's position data to the controller.
 */
using System;
using Evmefen.Framework.Presentation.Tabs;
using UnityEngine;

namespace Evmefen.Framework.Application.Tabs
{
    public abstract class TabItemWorkflow<TController> : SubWorkflow<TController>, ITabItemWorkflow where TController : MonoBehaviour, ITabItemController
    {
        protected bool isActive;

        protected TabItemWorkflow(Guid parentWorkflowId):base(parentWorkflowId)
        {

        }

        public TabItemData TabItemData { get; set; }

        /// <summary>
        /// The controller's active state is changed before the hooks run, so overrides see the view
        /// already toggled.
        /// </summary>
        public void SetActive(bool isActive)
        {
            Controller.SetActive(isActive);
            if (isActive)
            {
                Activated();
            }
            else
            {
                Deactivated();
            }
        }

        /// <summary>
        /// Overrides should call base so that isActive stays in step with the view.
        /// </summary>
        protected virtual void Activated()
        {
            isActive = true;
        }

        protected virtual void Deactivated()
        {
            isActive = false;
        }

        protected override void SetupData()
        {
            // SetupData runs both from ControllerFound and from Update, so the controller receives
            // TabItemData again on every refresh.
            Controller.TabItemData = TabItemData;
        }
    }
}

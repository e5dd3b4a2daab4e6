/*
 * Fills the maintenance prompt inside PromptPopupWorkflow, added through its CustomWorkflow. It
 * hands the text given at construction to the controller. Both buttons publish
 * PromptPopupEvents.Close, which the parent treats like cancel: it queues NoEvent and exits. The
 * page button first opens the fixed page URL.
 */
using System;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup.Maintenance;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup
{
    public class MaintenanceSubworkflow
        : Framework.Application.SubWorkflow<MaintenanceSubController>,
        IListenerEventPayload<MaintenanceEvents>
    {
        private const string FacebookPageUrl = "https://social.example/game-page";
        private readonly string text;

        public MaintenanceSubworkflow(Guid parentWorkflowId, string text) : base(parentWorkflowId)
        {
            this.text = text;
        }

        public bool IsHandled(MaintenanceEvents eventPayload)
        {
            switch (eventPayload)
            {
                case MaintenanceEvents.FacebookClick:
                    IoC.Get<IApp>().OpenUrl(FacebookPageUrl);
                    // The parent popup closes after the page opens, so its NoEvent follows either
                    // button.
                    IoC.Get<IEventSystem>().Notify(PromptPopupEvents.Close);
                    return true;
                case MaintenanceEvents.ReloadClick:
                    IoC.Get<IEventSystem>().Notify(PromptPopupEvents.Close);
                    return true;
            }
            return false;
        }

        protected override void SetupData()
        {
            Controller.Text = text;
        }
    }
}

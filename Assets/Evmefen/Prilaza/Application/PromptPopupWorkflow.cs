/*
 * Shows a generic prompt popup and turns the answer into an event of type TEvent taken from the
 * model. OK queues YesEvent; Close, Cancel and a presentation Closed queue NoEvent. Each event is
 * only registered as an exit action, so it is published when the popup exits, not when the button
 * is pressed. While the popup is loaded, TouchKit's game object is turned off, and Exit turns it
 * back on. An optional CustomWorkflow, such as the maintenance sub workflow, is added as the only
 * sub workflow.
 */
using System.Collections.Generic;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup.Maintenance;
using Evmefen.Framework.Presentation;
using System;

namespace Evmefen.Prilaza.Application
{
    public class PromptPopupWorkflow<TEvent> : Framework.Application.ControllerWorkflow<PromptPopupController>,
        IListenerEventPayload<PromptPopupEvents>
    {
        /// <summary>
        /// This must be set before the controller loads, because ControllerLoaded and both
        /// IsHandled methods read it.
        /// </summary>
        public PromptPopupModel<TEvent> Model { get; set; }

        public ISubWorkflow CustomWorkflow { get; set; }

        public override bool AutoDeregister
        {
            get { return false; }
        }

        public override bool ChangePresentationStateBeneath
        {
            get { return false; }
        }

        public override void Init()
        {
            // This is set before base.Init so the base setup runs with offline mode on.
            OfflineMode = true;
            base.Init();
        }

        public bool IsHandled(PromptPopupEvents eventPayload)
        {
            switch (eventPayload)
            {
                case PromptPopupEvents.Click_Ok:
                    if (Model.YesEvent != null)
                    {
                        RegisterOnExit(() => EventSystem.Notify<TEvent>(Model.YesEvent));
                    }
                    break;
                case PromptPopupEvents.Close:
                case PromptPopupEvents.Click_Cancel:
                    if (Model.NoEvent != null)
                    {
                        RegisterOnExit(() => EventSystem.Notify<TEvent>(Model.NoEvent));
                    }
                    break;
            }

            // Every PromptPopupEvents value exits the popup and counts as handled, including
            // values not listed in the switch.
            Exit();
            return true;
        }

        /// <summary>
        /// A Closed presentation event queues NoEvent, but the base class still decides how the
        /// event is handled.
        /// </summary>
        public override bool IsHandled(PresentationEvents eventPayload)
        {
            switch (eventPayload)
            {
                case PresentationEvents.Closed:
                    if (Model.NoEvent != null)
                    {
                        RegisterOnExit(() => EventSystem.Notify<TEvent>(Model.NoEvent));
                    }
                    break;
            }

            return base.IsHandled(eventPayload);
        }

        public override void Exit()
        {
            TouchKit.instance.gameObject.SetActive(true);
            base.Exit();
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            Controller.Init(Model);
            base.ControllerLoaded(isFinishedCallback);

            TouchKit.instance.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns an empty list when no custom workflow is set, otherwise a list holding just that
        /// one.
        /// </summary>
        protected override List<ISubWorkflow> AddWorkflow()
        {
            if (CustomWorkflow == null)
            {
                return new List<ISubWorkflow>();
            }

            var list = new List<ISubWorkflow>();
            list.Add(CustomWorkflow);
            return list;
        }
    }
}

/*
 * Runs a tab workflow for the ended world cup screen. Once the controller loads, it gives it the
 * user wrapper from IWeltpokalUserRepository, initialises it, adds itself to the running workflows
 * and activates the presentation. It exits when the season-close button event arrives.
 */
using System;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application.Weltpokal
{
    public class WeltpokalBeendenWorkflow : TabWorkflow<WeltpokalBeendetController>,
        IListenerEventPayload<WeltpokalEventPayload>
    {
        private WeltpokalUserWrapper userWrapper;


        public WeltpokalBeendenWorkflow()
            : base(0)
        {
        }


        public bool IsHandled(WeltpokalEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case WeltpokalEvents.SaisonAbschliessenPressedBeendetWorkflow:
                    Exit();
                    // Exits but still reports the event as not handled.
                    return false;
            }


            return false;
        }


        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The base step runs first, and the data is set before Controller.Init so the
            // controller already has its UserWrapper.
            base.ControllerLoaded(isFinishedCallback);
            SetupData();
            Controller.Init();
            AddToAllRunningWorkflow = true;
            ActivatePresentation();
        }


        void SetupData()
        {
            userWrapper = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper();
            Controller.UserWrapper = userWrapper;
        }
    }
}

/*
 * Shows the sponsor screen ahead of the match intro. When the sponsor screen asks for the intro,
 * the workflow exits and then reports SponsorEnded. It declines PresentationEvents.Closed, so a
 * Closed notice does not reach the base handling here.
 */
namespace Evmefen.Prilaza.Application
{
    using System;

    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Sponsor;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;
    using global::Evmefen.Framework.Presentation;

    public class SponsorWorkflow : ControllerWorkflow<SponsorController>, IListenerEventPayload<SponsorEvents>
    {
        /// <summary>
        /// Returns true for every SponsorEvents value, including values without a case.
        /// </summary>
        public bool IsHandled(SponsorEvents eventPayload)
        {
            switch (eventPayload)
            {
                case SponsorEvents.ShowIntro:
                    this.RegisterOnExit(() => EventSystem.Notify(SpielberichtEvents.SponsorEnded));
                    this.Exit();

                    break;
            }

            return true;
        }

        public override bool IsHandled(PresentationEvents eventPayload)
        {
            // Returns false for Closed, so the base class does not handle that notice for this
            // workflow. All other presentation events go to the base class.
            if (eventPayload == PresentationEvents.Closed)
            {
                return false;
            }

            return base.IsHandled(eventPayload);
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            this.Controller.Init();
            base.ControllerLoaded(isFinishedCallback);
        }
    }
}

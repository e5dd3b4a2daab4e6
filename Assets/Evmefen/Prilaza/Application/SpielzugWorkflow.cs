/*
 * Shows one play from the text report on its own screen and hands control back when it is over.
 * Init stores the play result and the report and creates a new event workflow. Once the controller
 * is loaded it receives both. Phase events advance the controller, and ShowEreignis passes the
 * result on to the event workflow. Hiding the screen or ending the event exits this workflow and
 * notifies TextSpielberichtWorkflow: SkipSpielZug carries the result, and SpielzugFinished carries
 * nothing.
 */
namespace Evmefen.Prilaza.Application
{
    using System;

    using global::Evmefen.Prilaza.Domain.Entities;
    using global::Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug;
    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;

    public class SpielzugWorkflow : ControllerWorkflow<SpielzugController>,
                                    IListenerEventPayload<SpielzugEvents>,
                                    IListenerEventPayload<TextSpielberichtPayload>
    {
        private EreignisWorkflow ereignisWorkflow;

        private SpielzugResult spielzugResult;

        private SpielberichtWrapper spielbericht;

        public bool IsHandled(SpielzugEvents eventPayload)
        {
            switch (eventPayload)
            {
                case SpielzugEvents.Hide:
                    // Sends the result with SkipSpielZug so the text report can still show a goal
                    // event or update its ticker for the play that was skipped.
                    this.RegisterOnExit(() => EventSystem.Notify(
                        new TextSpielberichtPayload(TextSpielberichtEvents.SkipSpielZug, this.spielzugResult)));
                    this.Exit();

                    return true;

                case SpielzugEvents.ShowEreignis:
                    // The result must be set before Init, because the event workflow has no other
                    // way to get it.
                    this.ereignisWorkflow.SpielzugResult = this.spielzugResult;
                    this.ereignisWorkflow.Init();

                    return true;
            case SpielzugEvents.PhaseDone:
                    {
                        this.Controller.NextPhase();
                        return true;
                    }
            }

            return false;
        }

        public bool IsHandled(TextSpielberichtPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                // TextSpielberichtWorkflow also handles EreignisIsEnded. Here it ends the play
                // screen and sends SpielzugFinished once this workflow has exited.
                case TextSpielberichtEvents.EreignisIsEnded:
                    this.RegisterOnExit(() => EventSystem.Notify(new TextSpielberichtPayload(TextSpielberichtEvents.SpielzugFinished)));
                    this.Exit();

                    return true;
            }

            return false;
        }

        public void Init(SpielzugResult spielzugResult, SpielberichtWrapper spielbericht)
        {
            base.Init();

            this.spielzugResult = spielzugResult;
            this.spielbericht = spielbericht;
            this.ereignisWorkflow = new EreignisWorkflow();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            this.Controller.Init(this.spielzugResult, this.spielbericht);
        }
    }
}

/*
 * Runs the match report's intro screen and reacts to the events that screen raises. After Init
 * stores the report, ControllerLoaded passes it to the controller before the base loading
 * finishes. A finished player setup makes the controller move the players into position. Pressing
 * the kick-off button closes the presentation and ends the intro.
 */
namespace Evmefen.Prilaza.Application
{
    using System;

    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro;

    using Evmefen.Framework.Application;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Framework.Presentation;
    using Evmefen.Shared.Entities;

    public class SpielberichtIntroWorkflow : ControllerWorkflow<SpielberichtIntroController>, IListenerEventPayload<IntroEvents>
    {
        private SpielberichtWrapper Spielbericht { get; set; }

        /// <summary>
        /// Returns true for every IntroEvents value, including values without a case, so no other
        /// listener is treated as needing to handle them.
        /// </summary>
        public bool IsHandled(IntroEvents eventPayload)
        {
            switch (eventPayload)
            {
                case IntroEvents.SetupFussballspielerDone:
                    this.Controller.MoveFussballspielerToPositions();
                    break;

                case IntroEvents.AnpiffButtonPressed:
                    // The IntroEnded notice is registered to run on exit rather than sent now, so
                    // SpielberichtWorkflow starts the text report only after this workflow has
                    // exited.
                    this.RegisterOnExit(() => EventSystem.Notify(SpielberichtEvents.IntroEnded));
                    EventSystem.Notify(PresentationEvents.Closed);
                    break;
            }

            return true;
        }

        public void Init(SpielberichtWrapper spielbericht)
        {
            this.Init();
            this.Spielbericht = spielbericht;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            this.Controller.Init(this.Spielbericht);
            base.ControllerLoaded(isFinishedCallback);
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.SpielBerichtIntro;
        }
    }
}

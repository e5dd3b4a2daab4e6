/*
 * Plays the text match report minute by minute, from kick-off to the end of regulation time plus
 * stoppage time. Each MinuteDisplayed event looks up the play event for the current minute and
 * then advances the minute. A play with at least two phases is announced and later opened in
 * SpielzugWorkflow. A play with fewer phases that has a card goes straight to EreignisWorkflow.
 * Any other play only updates the ticker. Play results are fetched through the repository
 * callback, and the child workflows report back through TextSpielberichtPayload events. When the
 * match has ended, the end sound plays and the screen offers its close button.
 */
namespace Evmefen.Prilaza.Application
{
    using System;
    using System.Linq;

    using global::Evmefen.Prilaza.Domain.Entities;
    using global::Evmefen.Prilaza.Domain.Repositories.Contracts;
    using global::Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste;
    using global::Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;
    using global::Evmefen.Shared.Entities;
    using global::Evmefen.Shared.Enums;
    using global::Evmefen.Shared.InversionOfControl;

    using Evmefen.Prilaza.Platform.Sound;

    using Assets.Evmefen.Prilaza.Presentation.Features.Spielbericht;
    using Evmefen.Shared.PublishSubscribe;

    public class TextSpielberichtWorkflow : ControllerWorkflow<TextSpielberichtController>, IListenerEventPayload<TextSpielberichtPayload>
    {
        /// <summary>
        /// Regulation minutes; the match ends at this value plus the entity's Nachspielzeit.
        /// </summary>
        private const int RegulaereSpielzeit = 90;

        /// <summary>
        /// The play event for the minute last looked up. It is null for minutes without a play, and
        /// GetTextTickerPayload needs it to be set.
        /// </summary>
        private SpielzugEvent currentSpielzugEvent;

        private SpielzugWorkflow spielzugWorkflow;
        private EreignisWorkflow ereignisWorkflow;

        /// <summary>
        /// Starts at 0 and is increased once per MinuteDisplayed that does not end the match.
        /// </summary>
        private int currentSpielminute;

        public ISpielzugRepository SpielzugRepository => IoC.Get<ISpielzugRepository>();

        public SpielberichtWrapper Spielbericht { get; internal set; }

        public bool IsHandled(TextSpielberichtPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TextSpielberichtEvents.StartSpielzugIsDisplayed:
                    // Fetches the result for the announced play a second time and opens the play
                    // screen in the callback. Meanwhile the report is hidden and cannot be
                    // skipped.
                    this.SpielzugRepository.GetSpielzugResult(
                        this.currentSpielzugEvent,
                        this.Spielbericht,
                        result => { this.spielzugWorkflow.Init(result, this.Spielbericht); });

                    this.Controller.HideForSpielzug();
                    this.Controller.SetTextSpielberichtSkipable(false);

                    return true;
                case TextSpielberichtEvents.SpielzugFinished:
                    this.Controller.UpdateSpielzugEvent(this.GetTextTickerPayload());
                    this.Controller.ShowAfterSpielzug();
                    return true;

                case TextSpielberichtEvents.SpielzugCreated:
                    // The end check is also made here, so a play in the last minute still leads to
                    // the end screen instead of another minute.
                    if (this.HasSpielEnded())
                    {
                        // Publishes the end-of-match sound on ActionSounds3, then shows the end
                        // screen with the last minute and enables the close button.
                        var spielberichtEndeEvent = IoC.Get<IPublishSubscribe>();
                        SpielberichtSoundEvent evt;
                        evt = new SpielberichtSoundEvent();
                        evt.AudioChannel = SpielberichtSoundChannel.ActionSounds3;
                        evt.SpielberichtSound = SpielberichtSounds.SpielEnde;
                        spielberichtEndeEvent.Publish(evt);

                        this.Controller.ShowEndOfGame(this.currentSpielminute);
                        this.Controller.SetEndTextberichtButtonInteractible();
                        return true;
                    }
                    this.Controller.UpdateMinute();

                    return true;

                case TextSpielberichtEvents.MinuteDisplayed:

                    // FirstOrDefault takes only the first event whose minute matches, so a second
                    // event in the same minute is not shown.
                    this.currentSpielzugEvent =
                        this.Spielbericht.Entity.Events.FirstOrDefault(x => x.Spielminute == this.currentSpielminute);

                    // The match ends only when the end minute is reached and no play is set for
                    // it. Example: with Nachspielzeit 3 the check passes from minute 93, but a
                    // play at minute 93 is still shown first.
                    if (this.HasSpielEnded() && this.currentSpielzugEvent == null)
                    {
                        var spielberichtEndeEvent = IoC.Get<IPublishSubscribe>();
                        SpielberichtSoundEvent evt;
                        evt = new SpielberichtSoundEvent();
                        evt.AudioChannel = SpielberichtSoundChannel.ActionSounds3;
                        evt.SpielberichtSound = SpielberichtSounds.SpielEnde;
                        spielberichtEndeEvent.Publish(evt);

                        this.Controller.ShowEndOfGame(this.currentSpielminute);
                        this.Controller.SetEndTextberichtButtonInteractible();
                        return true;
                    }

                    // The minute advances before the asynchronous lookup below, so the callback
                    // reads the event's own Spielminute instead of the counter.
                    this.currentSpielminute++;

                    if (this.currentSpielzugEvent != null)
                    {
                        this.SpielzugRepository.GetSpielzugResult(
                            this.currentSpielzugEvent,
                            this.Spielbericht,
                            result =>
                                {
                                    // A result with at least two phases gets the start-of-play
                                    // display. The flag passed here tells whether the home team
                                    // has the play.
                                    if (result.HasAtLeast2Phases())
                                    {
                                        this.Controller.ShowStartSpielzug(
                                            this.currentSpielzugEvent.Spielminute,
                                            this.SpielzugRepository.GetSpielzugTeamName(
                                                this.currentSpielzugEvent.Spielzug,
                                                this.Spielbericht.Entity),
                                            this.currentSpielzugEvent.Spielzug == Spielzug.HeimSpielzug);
                                    } else if (result.HasKarte()) {
                                        // A single-phase play with a card skips the play screen
                                        // and goes straight to the event workflow.
                                        this.ereignisWorkflow.SpielzugResult = result;
                                        this.ereignisWorkflow.Init();

                                    }
                                    else
                                    {
                                        this.Controller.UpdateSpielzugEvent(this.GetTextTickerPayload());
                                    }
                                    
                                });
                    }
                    else
                    {
                        // Minutes without a play simply move the minute display on.
                        this.Controller.UpdateMinute();
                    }

                    return true;

                case TextSpielberichtEvents.CloseTextspielbericht:
                    // Hands control back to SpielberichtWorkflow, which stops the sound and opens
                    // the result screen after this workflow has exited.
                    this.RegisterOnExit(() => EventSystem.Notify(SpielberichtEvents.TextSpielberichtEnded));
                    this.Exit();

                    return true;
                case TextSpielberichtEvents.EreignisIsEnded:
                    this.Controller.UpdateSpielzugEvent(this.GetTextTickerPayload());
                    return true;
                case TextSpielberichtEvents.SkipToNextEvent:
                    this.Controller.SetTextSpielberichtSkipable(true);
                    return true;
                case TextSpielberichtEvents.SkipSpielZug:
                    // The result comes from SpielzugWorkflow's Hide. A play with a scorer still
                    // shows its goal event, and any other play only updates the ticker. In both
                    // cases the report is shown again.
                    if (eventPayload.SpielzugResult.Torschuetze != null)
                    {
                        this.ereignisWorkflow.SpielzugResult = eventPayload.SpielzugResult;
                        this.ereignisWorkflow.Init();
                    } else
                    {
                        this.Controller.UpdateSpielzugEvent(this.GetTextTickerPayload());
                    }
                    this.Controller.ShowAfterSpielzug();
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Creates a new play workflow and event workflow for each report, so every run starts with
        /// fresh child workflows.
        /// </summary>
        public void Init(SpielberichtWrapper spielbericht)
        {
            this.Init();
            this.Spielbericht = spielbericht;
            this.spielzugWorkflow = new SpielzugWorkflow();
            this.ereignisWorkflow = new EreignisWorkflow();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The controller gets the entity before the base loading finishes. After that,
            // kick-off is shown for the first half and the first minute update starts the minute
            // loop.
            this.Controller.Init(this.Spielbericht.Entity);
            base.ControllerLoaded(isFinishedCallback);

            this.Controller.ShowAnstoss(1);
            this.Controller.UpdateMinute();
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.TextSpielBericht;
        }

        /// <summary>
        /// True when the current minute is at least 90 plus Nachspielzeit. Example: with 4 it is
        /// true from minute 94.
        /// </summary>
        private bool HasSpielEnded()
        {
            return this.currentSpielminute >= RegulaereSpielzeit + this.Spielbericht.Entity.Nachspielzeit;
        }

        /// <summary>
        /// Builds the ticker entry from the current play event: scorer, team name, home and away
        /// goals up to that event, and whether the home team has the play. It must not be called
        /// while currentSpielzugEvent is null.
        /// </summary>
        private TextTickerPayload GetTextTickerPayload()
        {
            return new TextTickerPayload(
                this.SpielzugRepository.GetTorschuetze(this.Spielbericht.Entity, this.currentSpielzugEvent),
                this.currentSpielzugEvent,
                this.SpielzugRepository.GetSpielzugTeamName(
                    this.currentSpielzugEvent.Spielzug,
                    this.Spielbericht.Entity),
                this.SpielzugRepository.GetCurrentToreForTeam(
                    this.currentSpielzugEvent,
                    this.Spielbericht.Entity,
                    Fussballteam.Heim),
                this.SpielzugRepository.GetCurrentToreForTeam(
                    this.currentSpielzugEvent,
                    this.Spielbericht.Entity,
                    Fussballteam.Auswaerts),
                this.currentSpielzugEvent.Spielzug == Spielzug.HeimSpielzug);
        }
    }
}

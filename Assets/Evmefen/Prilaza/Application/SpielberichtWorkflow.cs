/*
 * Drives one match report through its stages: intro, then text report, then result screen. Init
 * stores the report, league table and replay flag, then StartWorkflow builds fresh child workflows
 * and starts the intro. Each stage's end event is caught here and starts the next stage with the
 * stored report. ErgebnisEvents.Ended closes the sequence and announces the end with the replay
 * flag, while Replay runs the whole sequence again.
 */
namespace Evmefen.Prilaza.Application
{
    using System;
    using System.Collections.Generic;

    using global::Assets.Evmefen.Prilaza.Domain;
    using global::Assets.Evmefen.Prilaza.Presentation.Features.Spielbericht;
    using global::Evmefen.Prilaza.Domain.Entities;
    using global::Evmefen.Prilaza.Domain.Repositories.Contracts;
    using global::Evmefen.Prilaza.Domain.Repositories.Features.SpielzugFeature;
    using global::Evmefen.Prilaza.Platform;
    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Ergebnis;
    using global::Evmefen.Prilaza.Presentation.Features.Spielbericht.Zeitleiste;
    using global::Evmefen.Framework.Application;
    using global::Evmefen.Framework.Platform.EventSystem;
    using global::Evmefen.Shared.InversionOfControl;

    public class SpielberichtWorkflow : BaseWorkflow,
                                        IListenerEventPayload<SpielberichtEvents>,
                                        IListenerEventPayload<ErgebnisEvents>
    {
        private SpielberichtWrapper spielbericht;

        private SponsorWorkflow sponsorWorkflow;

        private SpielberichtIntroWorkflow spielberichtIntroWorkflow;

        private TextSpielberichtWorkflow textSpielberichtWorkflow;

        private ErgebnisWorkflow ergebnisWorkflow;

        private List<LigaTabelleEntryWrapper> ligaData;

        private bool isReplay;

        /// <summary>
        /// Resolved from the container on every access, not cached.
        /// </summary>
        public IVarianceProvider VarianceProvider => IoC.Get<IVarianceProvider>();

        /// <summary>
        /// Returns false for any report event without a case, so those stay available to other
        /// listeners.
        /// </summary>
        public bool IsHandled(SpielberichtEvents eventPayload)
        {
            switch (eventPayload)
            {
                // Reached when a sponsor screen has exited, and leads into the intro.
                case SpielberichtEvents.SponsorEnded:
                    this.spielberichtIntroWorkflow.Init(this.spielbericht);

                    return true;

                case SpielberichtEvents.IntroEnded:
                    this.textSpielberichtWorkflow.Init(this.spielbericht);

                    return true;

                case SpielberichtEvents.TextSpielberichtEnded:
                    // Stops the atmosphere sound started in StartWorkflow, then sets the forced
                    // report to Guid.Empty before the result screen opens with the entity and
                    // league data.
                    IoC.Get<ISpielberichtAtmoPlayer>().Stop();
                    IoC.Get<ISpielberichtRepository>().SetForceSpielbericht(Guid.Empty);
                    this.ergebnisWorkflow.Init(this.spielbericht.Entity, this.ligaData);

                    return true;
            }

            return false;
        }

        public bool IsHandled(ErgebnisEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ErgebnisEvents.Ended:
                    // Exits first, then publishes Ended with isReplay so the listener can tell a
                    // replay from a first showing.
                    this.Exit();
                    EventSystem.Notify(new SpielberichtEventPayload(SpielberichtEvents.Ended, this.isReplay));

                    return true;

                case ErgebnisEvents.Replay:
                    // Builds new child workflows and reseeds with the same report id, so a replay
                    // starts from the same seed as the first run.
                    this.StartWorkflow();

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// isReplay defaults to false. The state must be stored before StartWorkflow, which reads
        /// the report entity's Id.
        /// </summary>
        internal void Init(SpielberichtWrapper spielbericht,
                           List<LigaTabelleEntryWrapper> ligaData,
                           bool isReplay = false)
        {
            base.Init();

            this.ligaData = ligaData;
            this.spielbericht = spielbericht;
            this.isReplay = isReplay;

            this.StartWorkflow();
        }

        /// <summary>
        /// Each call creates new intro, text and result workflows, which is why Replay can restart
        /// the sequence without reusing finished ones.
        /// </summary>
        private void StartWorkflow()
        {
            this.spielberichtIntroWorkflow = new SpielberichtIntroWorkflow();
            this.textSpielberichtWorkflow = new TextSpielberichtWorkflow();
            this.ergebnisWorkflow = new ErgebnisWorkflow();

            // Seeds the variance provider with the report entity's Id, so every run of the same
            // report uses the same seed.
            this.VarianceProvider.SetSeed(this.spielbericht.Entity.Id);
            IoC.Get<ISpielberichtAtmoPlayer>().Play();
            this.spielberichtIntroWorkflow.Init(this.spielbericht);
        }
    }
}

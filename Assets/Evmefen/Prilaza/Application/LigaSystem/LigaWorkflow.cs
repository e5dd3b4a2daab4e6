/*
 * Runs the league tab. Init loads the league model and subscribes to league repository events.
 * When the controller loads, the workflow creates a sub-workflow for the match list, the schedule
 * and the table, each only if its controller is present, and then shows tab 0. A repository update
 * either exits the tab, when the league has become inactive, or reloads the model and pushes it to
 * the schedule and table. League events open the match start screen, load and show a match report
 * after caching its players, or exit on match start.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Application.MyTeam;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Items;
using Evmefen.Prilaza.Presentation;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Features.LigaSystem;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Ligasystem;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.LigaSystem
{
    public class LigaWorkflow : TabWorkflowOld<LigaController>,
        IPresentationActivatable,
        IListenerEventPayload<LigaEventsPayload>
    {
        public MeineLigaSpieleWorkflow MeineLigaSpieleWorkflow;
        public LigaSpielPlanWorkflow LigaSpielPlanWorkflow;
        public LigaTabelleWorkflow LigaTabelleWorkflow;
        private LigaWrapper model;

        /// <summary>
        /// Resolved once at construction. The subscription key is the runtime type name, so
        /// Subscribe and Unsubscribe line up only because both use GetType().Name.
        /// </summary>
        private readonly IPublishSubscribe pubsub = IoC.Get<IPublishSubscribe>();

        public ILigaRepository LigaRepository
        {
            get { return IoC.Get<ILigaRepository>(); }
        }

        public override void Init()
        {
            base.Init();
            
            // The model is loaded before the controller exists and is shared with the
            // sub-workflows created in ControllerLoaded.
            model = LigaRepository.GetLigaWrapper();

            // update model when liga is updated
            pubsub.Subscribe<LigaRepositoryEvents>(GetType().Name, HandleLigaUpdate);
        }

        public bool IsHandled(LigaEventsPayload eventPayload)
        {
            // The match day and its repository entry are fetched before the switch for every
            // event, including StartMatch and unknown events that never use them.
            int spieltag = eventPayload.SpielTag;

            LigaSpieltagWrapper ligaSpieltag =
                IoC.Get<ILigaSpieltagRepository>().Get(spieltag);

            switch (eventPayload.Event)
            {
                case LigaEvents.ShowSpielStarten:

                    // A new opponent repository is built for each request and attached to the
                    // match-day wrapper that is then passed to SpielStartenWorkflow.
                    var gegenspielerRepo = new LigaGegenspielerRepository();
                    LigaSpiel liga = this.model.GetLigaSpiel(eventPayload.SpielTag);
                    gegenspielerRepo.Init(spieltag, this.model.GetEnemyTeamName(liga));
                    ligaSpieltag.GegenspielerRepo = gegenspielerRepo;
   
                    var spielStartenWorkflow = new SpielStartenWorkflow();
                    spielStartenWorkflow.InitLiga(ligaSpieltag,
                        new SpielStartenLigaInfo()
                        {
                            EnemyPosition = model.GetEnemyLigaPosition(spieltag),
                            OwnPosition = model.GetOwnLigaPosition(),
                            LigaLevel = this.model.CurrentLigaLevel,
                            Spieltag = spieltag,
                        });
                    return true;
                case LigaEvents.ShowMatch:
                    LigaSpiel spiel = this.model.GetLigaSpiel(eventPayload.SpielTag);
                    // A match day without a game skips loading but still returns true.
                    if (spiel != null)
                    {
                        // The report arrives through a callback. Only away line-up entries with a
                        // non-null Entity are kept, and they are handed to the player cache
                        // coroutine running on the FussballspielerBuilder singleton.
                        ligaSpieltag.SpielberichtRepo.Get(spiel.Id, spielberichtWrapper =>
                        {
                            var list = spielberichtWrapper.AuswaertsAufstellung
                                .Where(x => x.Entity != null)
                                .Select(x => x.Entity).ToArray();

                            SingletonMonoBehaviour<FussballspielerBuilder>
                                .Instance.StartCoroutine(
                                    SingletonMonoBehaviour<FussballspielerBuilder>.Instance.CacheFussballspieler(
                                        list,
                                        true, delegate
                                        {
                                            // The tab exits only after the players are cached; the
                                            // match report workflow then starts with a league
                                            // table read afresh at that moment.
                                            Exit();
                                            new SpielberichtWorkflow().Init(spielberichtWrapper, LigaRepository.GetWrappedLigaTabelle(), false);
                                        }));
                        });
                    }

                    return true;
                case LigaEvents.StartMatch:
                    Exit();
                    return true;
                default:
                    return false;
            }
        }

        public override void Exit()
        {
            // Each sub-workflow is null-checked because ControllerLoaded creates only those whose
            // controller exists.
            pubsub.Unsubscribe<LigaRepositoryEvents>(GetType().Name);
            if (LigaSpielPlanWorkflow != null) LigaSpielPlanWorkflow.Exit();
            if (MeineLigaSpieleWorkflow != null) MeineLigaSpieleWorkflow.Exit();
            if (LigaTabelleWorkflow != null) LigaTabelleWorkflow.Exit();
            base.Exit();
        }
        
        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            Controller.Init();
            // base.ControllerLoaded runs between Controller.Init and the creation of the
            // sub-workflows, which all receive the model instance loaded in Init.
            base.ControllerLoaded(isFinishedCallback);

            if (Controller.MeineLigaSpieleController != null)
            {
                this.MeineLigaSpieleWorkflow = new MeineLigaSpieleWorkflow();
                this.MeineLigaSpieleWorkflow.Init(Controller.MeineLigaSpieleController, model);
            }
            if (Controller.LigaSpielPlanController != null)
            {
                this.LigaSpielPlanWorkflow = new LigaSpielPlanWorkflow();
                this.LigaSpielPlanWorkflow.Init(Controller.LigaSpielPlanController, model);
            }
            if (Controller.LigaTabelleController != null)
            {
                this.LigaTabelleWorkflow = new LigaTabelleWorkflow();
                this.LigaTabelleWorkflow.Init(Controller.LigaTabelleController, model, LigaRepository.GetWrappedLigaTabelle());
            }
            Controller.ShowTab(0);
        }

        /// <summary>
        /// Any event other than LigaIsUpdated refreshes the view, and so does LigaIsUpdated while
        /// the league is still active. The IsActive check reads the model held before any refresh.
        /// </summary>
        private void HandleLigaUpdate(LigaRepositoryEvents ev)
        {
            // exit when liga is not active
            if (ev == LigaRepositoryEvents.LigaIsUpdated && !model.IsActive)
            {
                Exit();
            }
            else
            {
                UpdateView();
            }
        }

        private void UpdateView()
        {
            // Without a schedule workflow nothing is refreshed, which also covers updates that
            // arrive before ControllerLoaded.
            if (LigaSpielPlanWorkflow == null)
                return;

            // Only the schedule and table receive the reloaded model; MeineLigaSpieleWorkflow
            // keeps its initial model and refreshes through its own subscription.
            model = LigaRepository.GetLigaWrapper();

            LigaSpielPlanWorkflow.UpdateView(model);
            LigaTabelleWorkflow.UpdateView(model, LigaRepository.GetWrappedLigaTabelle());
        }
    }
}

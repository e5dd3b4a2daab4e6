/*
 * Runs the "my team" tab screen. When its controller loads, it reads the club name and builds
 * three child workflows for lineup, player strength and team strength. It then fills and shows the
 * squad list and subscribes to player-detail and player-removal messages. Tab-change events update
 * currentState and switch which child views are visible, and lineup and team-strength events are
 * passed on to the lineup child. Player updates and confirmed removals reload the squad, lineup
 * and team strength from the repositories. Exit and the forwarded event handlers depend on
 * ControllerLoaded having run first, because the child workflows are created there.
 */
using System;
using System.Linq;

using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.FussballspielerDisabled;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.MyTeam
{
    public class MyTeamUiWorkflow : 
        Framework.Application.TabWorkflowOld<
            Presentation.MyTeamUi.MyTeamUiController>, Framework.Application.IPresentationActivatable, 
        IListenerEventPayload<Presentation.MyTeamUi.MyTeamUiState>,
        IListenerEventPayload<Presentation.MyTeamUi.MyTeamUiMannschaftsstaerkeEvents>,
        IListenerEventPayload<Presentation.MyTeamUi.MyTeamUiAufstellungEvents>
    {
        /// <summary>
        /// The child workflows are assigned only in ControllerLoaded and released in Exit.
        /// </summary>
        private MyTeamAufstellungWorkflow aufstellung;
        private MyTeamMannschaftStaerkeWorkflow mannschaftStaerke;
        private MyTeamSpielerStaerkeWorkflow spielerStaerke;
        
        /// <summary>
        /// The field starts as Aufstellung, but ControllerLoaded resets it to Kader on every load
        /// so it matches the squad view shown first.
        /// </summary>
        private Presentation.MyTeamUi.MyTeamUiState currentState =
            Presentation.MyTeamUi.MyTeamUiState.Aufstellung;

        public MyTeamUiWorkflow()
        {
        }
        
        /// <summary>
        /// Both repository properties resolve from the container on every access instead of caching
        /// the instance.
        /// </summary>
        static ISpielsystemDefaultRepository SpielsystemRepo => IoC.Get<ISpielsystemDefaultRepository>();
        static IFussballspielerDefaultAufstellungRepository AufstellungRepo => IoC.Get<IFussballspielerDefaultAufstellungRepository>();
        
        #region IListenerEventPayload implementation
        public bool IsHandled(MyTeamUiState eventPayload)
        {
            // exit early if the given tab is already active
            if (currentState == eventPayload)
            {
                return true;
            }
            
            // set new tab
            currentState = eventPayload;
            // The tutorial is re-evaluated only on a real tab change, after currentState already
            // holds the new tab.
            IoC.Get<IEventSystem>().Notify(new TutorialClientEventPlayload(Framework.Presentation.TutorialEvents.EvaluateTutorial));
            
            switch (eventPayload)
            {
                // Kader needs no view change here and still counts as handled.
                case MyTeamUiState.Kader:
                    break;
                    
                case MyTeamUiState.Aufstellung:
                    ShowAufstellungsTab();
                    break;
                
                // Any other state is still stored in currentState but is reported as not handled.
                default:
                    return false;
            }
            
            return true;
        }

        public bool IsHandled(MyTeamUiMannschaftsstaerkeEvents eventPayload)
        {
            // Both the team-strength and the lineup events go to the lineup child;
            // mannschaftStaerke is not consulted for them.
            return aufstellung.IsHandled(eventPayload);
        }

        public bool IsHandled(MyTeamUiAufstellungEvents eventPayload)
        {
            return aufstellung.IsHandled(eventPayload);
        }
        #endregion

        
        public override bool IsHandled(PresentationEvents eventPayload)
        {
            // On Closed only the details subscription is dropped; the removal subscription stays
            // until Exit. Each Unsubscribe uses the same key as its matching Subscribe:
            // GetClassName here and GetType().Name in Exit.
            if (eventPayload == PresentationEvents.Closed)
            {
                IoC.Get<IPublishSubscribe>()
                    .Unsubscribe<FussballspielerDetailsEventPayload>(this.GetClassName());
            }

            return base.IsHandled(eventPayload);
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerRemovedEventData>(GetType().Name);
            
            // The children are released before base.Exit, so they are torn down while the base
            // workflow is still active.
            aufstellung.Exit();
            mannschaftStaerke.Exit();
            spielerStaerke.Exit();

            base.Exit();
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            string clubname = IoC.Get<IClubnameRepository>().Get();
            currentState = Presentation.MyTeamUi.MyTeamUiState.Kader;
            Controller.Init(clubname);
                                
            // The base handling runs after Controller.Init but before the child workflows exist.
            base.ControllerLoaded(isFinishedCallback);
            
            // A separate FussballspielerDisabledAllEnabled instance is passed to the constructor
            // and to Init.
            aufstellung = new MyTeamAufstellungWorkflow(new FussballspielerDisabledAllEnabled());
            spielerStaerke = new MyTeamSpielerStaerkeWorkflow();
            mannschaftStaerke = new MyTeamMannschaftStaerkeWorkflow();

            aufstellung.Init(Controller.AufstellungController, SpielsystemRepo, AufstellungRepo, new FussballspielerDisabledAllEnabled());
            spielerStaerke.Init(Controller.SpielerstaerkeController, AufstellungRepo);
            mannschaftStaerke.Init(Controller.MannschaftsStaerkeController, SpielsystemRepo, AufstellungRepo);
            
            ShowInitialUi();
            
            Controller.KaderController.SpawnKader(IoC.Get<IFussballspielerRepository>().GetAllCandidates().ToList());
            Controller.KaderController.Show();
            // ShowInitialUi has just shown the lineup overview. Hiding it here leaves the squad
            // list visible, in line with currentState being Kader.
            aufstellung.Controller.Hide();

            // The subscriptions are registered last, so any refresh they trigger finds the
            // controllers and child workflows already set up.
            IoC.Get<IPublishSubscribe>()
                .Subscribe<FussballspielerDetailsEventPayload>(this.GetClassName(), FussballspielerDetailsEvent);
            IoC.Get<IPublishSubscribe>()
                .Subscribe<FussballspielerRemovedEventData>(GetType().Name, FussballspielerRemoved);
        }

        protected override Shared.Entities.ScreenTyp GetScreenTyp()
        {
            return Shared.Entities.ScreenTyp.MeinTeam;
        }

        #region private
        private void ShowAufstellungsTab()
        {
            aufstellung.ShowOverview(false);
            mannschaftStaerke.Controller.Show();
            spielerStaerke.Controller.Hide();
        }

        private void FussballspielerDetailsEvent(FussballspielerDetailsEventPayload payload)
        {
            // Only UpdateFussballspieler triggers a refresh; every other detail event is ignored.
            if (payload.Event == Presentation.Features.FusssballspielerDetails.FussballspielerDetailsEvent.UpdateFussballspieler)
            {
                RefreshTeamUI();    
            }
        }

        private void ShowInitialUi()
        {
            aufstellung.UpdateSpielsystemAndAufstellung();
            aufstellung.ShowOverview(false);
            aufstellung.UpdateDisabledState();
            mannschaftStaerke.Controller.Hide();
            spielerStaerke.Controller.Hide();
        }
        
        /// <summary>
        /// Reads the squad, the stored lineup and the current system fresh from the repositories.
        /// Team strength is recomputed with null as the third argument, while the match-start
        /// workflows pass a tactic slot repository there.
        /// </summary>
        private void RefreshTeamUI()
        {
            var allFussballspieler = IoC.Get<IFussballspielerRepository>().GetAllCandidates();
            var aufstellungModel = AufstellungRepo.Get();
            var spielsystem = SpielsystemRepo.GetCurrent();
            var staerkeRepository = IoC.Get<IStaerkeBerechnungRepository>();
            
            Controller.KaderController.UpdateKader(allFussballspieler);
            aufstellung.UpdateAufstellung();
            mannschaftStaerke.Controller.UpdateStaerken(staerkeRepository.GetMannschaftsstaerkeModel(aufstellungModel, spielsystem, null), spielsystem.Name);
            
        }

        private void FussballspielerRemoved(FussballspielerRemovedEventData eventData)
        {
            switch (eventData.Event)
            {
                // NotAffordable needs no refresh; events not listed in the switch are ignored.
                case FussballspielerEvents.NotAffordable:
                    break;
                case FussballspielerEvents.RemovedConfirm:
                    RefreshTeamUI();
                    break;
            }
        }
        #endregion
    }
}

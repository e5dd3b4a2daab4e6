/*
 * Runs the top-level cup screen with a stage tab and a history tab, and refreshes them when
 * repository events report a claimed reward or a bought extra game. The start button either
 * launches the next match or begins closing the season. That chain has several steps: this
 * workflow notifies SaisonAbschliessenConfirmed, receives it again in IsHandled and opens
 * WeltpokalBeendenWorkflow. A later SaisonAbschliessenPressedBeendetWorkflow event then asks the
 * repository to end the season, with Exit as its callback.
 */
using Evmefen.Prilaza.Application.MyTeam;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Weltpokal;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Framework.Application;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Application.Weltpokal
{
    public class WeltpokalWorkflow : Framework.Application.Tabs.TabWorkflow<WeltpokalController>, IListenerEventPayload<WeltpokalEventPayload>, IPresentationActivatable
    {
        private WeltpokalUserWrapper userWrapper;

        private IWeltpokalUserRepository WeltpokalUserRepository
        {
            get
            {
                return IoC.Get<IWeltpokalUserRepository>();
            }
        }

        public WeltpokalWorkflow(int startTabIndex = 0) : base(startTabIndex)
        {
        }

        public override void Init()
        {
            base.Init();
            // The subscription key is the class name, and Exit must unsubscribe with the same key.
            IoC.Get<IPublishSubscribe>().Subscribe<Domain.Repositories.Features.Weltpokal.WeltpokalRepositoryEvents>(this.GetType().Name, WeltpokalRepositoryEvent);
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<Domain.Repositories.Features.Weltpokal.WeltpokalRepositoryEvents>(this.GetType().Name);
            base.Exit();
        }

        public override void Unlock()
        {
            base.Unlock();
            // Reloads data after unlocking so the screen shows changes made while it was locked.
            UpdateData();
        }

        public bool IsHandled(WeltpokalEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case WeltpokalEvents.SpielStartenButtonPressed:
                    // Only HasOpenMatches starts a match, and every other status leads to closing
                    // the season.
                    if (userWrapper.GetSaisonAbschliessenStatus() == WeltpokalSaisonAbschliessenStatus.HasOpenMatches)
                    {
                        StarteSpiel();
                        // StarteSpiel clears ExecuteUnlockNextWorkflow before this Exit runs.
                        Exit();
                    }
                    else
                    {
                        CheckBeendeSaison();
                    }

                    return true;
                case WeltpokalEvents.SaisonAbschliessenConfirmed:
                    new WeltpokalBeendenWorkflow().Init();
                    return true;
                case WeltpokalEvents.SaisonAbschliessenPressedBeendetWorkflow:
                    BeendeSaison();
                    return false;
                case WeltpokalEvents.PlayReplay:
                    // A replay started from the history tab closes this screen.
                    Exit();
                    return false;
            }

            return false;
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            base.ControllerLoaded(isFinishedCallback);
            // SetupData must come before Controller.Init so the controller already has the closing
            // status and the stage id.
            SetupData();
            Controller.Init();
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.Weltpokal;
        }

        protected override List<ISubWorkflow> AddWorkflow()
        {
            List<ISubWorkflow> subWorkflows = new List<ISubWorkflow>();
            // Both sub-workflows receive this workflow's id as their parent id.
            subWorkflows.Add(new WeltpokalStufeWorkflow(this.WorkflowId));
            subWorkflows.Add(new WeltpokalVerlaufWorkflow(this.WorkflowId));
            return subWorkflows;
        }

        private void SetupData()
        {
            userWrapper = IoC.Get<IWeltpokalUserRepository>().GetUserWrapper();
            Controller.WeltpokalSaisonAbschliessenStatus = userWrapper.GetSaisonAbschliessenStatus();
            Controller.CurrentStufeId = userWrapper.GetCurrentStufeToDisplay();
        }

        private void StarteSpiel()
        {
            this.ExecuteUnlockNextWorkflow = false;
            // The current cup match comes from the match repository and is handed to
            // SpielStartenWorkflow.
            var spiel = IoC.Get<Domain.Repositories.Features.Weltpokal.IWeltpokalSpielRepository>().Get();
            var workflow = new SpielStartenWorkflow();
            workflow.InitWeltpokal(spiel);
        }

        private void CheckBeendeSaison()
        {
            // The confirmation is raised through the event system instead of a direct call, so it
            // comes back here in IsHandled.
            EventSystem.Notify(new WeltpokalEventPayload(WeltpokalEvents.SaisonAbschliessenConfirmed));
        }

        private void BeendeSaison()
        {
            WeltpokalUserRepository.BeendeSaison(Exit);
        }

        private void UpdateData()
        {
            // The refresh order is data first, then view, then sub-workflows, so the view and tabs
            // read the new wrapper.
            SetupData();
            Controller.UpdateView();
            UpdateSubWorkflows();
        }

        private void WeltpokalRepositoryEvent(Domain.Repositories.Features.Weltpokal.WeltpokalRepositoryEvents weltpokalRepositoryEvents)
        {
            // Any other repository event is ignored.
            switch (weltpokalRepositoryEvents)
            {
                case Domain.Repositories.Features.Weltpokal.WeltpokalRepositoryEvents.BelohnungAbgeholt:
                case Domain.Repositories.Features.Weltpokal.WeltpokalRepositoryEvents.ZusatzSpielgekauft:
                    UpdateData();
                    break;
            }
        }
    }
}

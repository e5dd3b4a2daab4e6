/*
 * Runs the transfer market screen as a tab workflow with a buying and a selling sub-workflow, both
 * given this workflow's id as parent. Buy, sell and fetch-offers events go to the market
 * repository with UpdateData as the callback. UpdateData reloads the market building, refreshes
 * the controller view and updates the sub-workflows. The market building wrapper is loaded by
 * SetupData once the controller has loaded, and it is reused later to open the upgrade screen.
 * Shop and upgrade events start their own workflows.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application.Transfermarkt
{
    public class TransfermarktWorkflow : Framework.Application.Tabs.TabWorkflow<TransfermarktController>, IListenerEventPayload<TransfermarktEventPayload>
    {
        /// <summary>
        /// Set by SetupData. It is null until the controller has loaded, so OpenAufwertenScreen
        /// depends on that having happened.
        /// </summary>
        private GebaeudeWrapper gebaeudeWrapper;

        private ITransfermarktRepository TransfermarktRepository
        {
            get
            {
                return IoC.Get<ITransfermarktRepository>();
            }
        }

        public TransfermarktWorkflow(int startTabIndex = 0) : base(startTabIndex)
        {
        }

        public bool IsHandled(TransfermarktEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TransfermarktEvents.KaufeSpieler:
                    // UpdateData is passed as the callback so the screen reloads after the
                    // repository has finished the purchase.
                    TransfermarktRepository.KaufeSpieler(eventPayload.Candidate, UpdateData);
                    return true;
                case TransfermarktEvents.TryVerkaufeSpieler:
                    // A sell attempt that reaches this method is always carried out; the position
                    // check lives only in the selling tab.
                    TransfermarktRepository.VerkaufeSpieler(eventPayload.Candidate, UpdateData);
                    return true;
                case TransfermarktEvents.ConfirmHoleAngebote:
                // Both events lead to the same free fetch of new offers.
                case TransfermarktEvents.HoleAngeboteForFree:
                    TransfermarktRepository.HoleAngeboteForFree(UpdateData);
                    return true;
                case TransfermarktEvents.ToShop:
                    // Euro opens the shop at the cash section, and every other resource type opens
                    // it at coins.
                    new IngameShopWorkflow().Init(eventPayload.ResourceType == ResourceType.Euro ? IngameShopStartPosition.Cash : IngameShopStartPosition.Coins);
                    return true;
                case TransfermarktEvents.OpenAufwertenScreen:
                    new AufwertenWorkflow().Init(gebaeudeWrapper.GebaeudeInstanceId);
                    return true;
            }

            return false;
        }

        public override void Unlock()
        {
            base.Unlock();
            // After unlocking, the data, the view and the sub-workflows are refreshed.
            UpdateData();
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            // SetupData runs before Controller.Init, so the building level is already set when the
            // controller initialises.
            base.ControllerLoaded(isFinishedCallback);
            SetupData();
            Controller.Init();
        }

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.Transfermarkt;
        }

        protected override List<ISubWorkflow> AddWorkflow()
        {
            List<ISubWorkflow> subWorkflows = new List<ISubWorkflow>();
            subWorkflows.Add(new TransfermarktKaufenWorkflow(this.WorkflowId));
            subWorkflows.Add(new TransfermarktVerkaufenWorkflow(this.WorkflowId));
            return subWorkflows;
        }

        private void SetupData()
        {
            // First() throws InvalidOperationException if no market building instance exists. With
            // several instances, the first one returned is used.
            gebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp.Transfermarkt).First();
            Controller.CurrentAusbaustufe = gebaeudeWrapper.CurrentGebaeudeLevel;
        }

        private void UpdateData()
        {
            SetupData();
            // Data is reloaded first, then the view is updated, then the sub-workflows, so the
            // view draws with the fresh building level.
            Controller.UpdateView();
            UpdateSubWorkflows();
        }
    }
}

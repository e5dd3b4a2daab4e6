/*
 * Runs the buy tab of the transfer market. Init subscribes to repository events and Exit
 * unsubscribes under the same type-name key. SetupData fills the controller with offers, the first
 * transfer market building, the team size and the squad limit. A buy request is checked first: if
 * it is blocked, a popup shows and the event is consumed. If it is allowed, the candidate is
 * remembered and the event passes on to other listeners. On the next Update, a success popup
 * appears if that candidate is now in the squad.
 */
using System;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features.Transfermarkt;
using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.Transfermarkt
{
    public class TransfermarktKaufenWorkflow : TabItemWorkflow<TransfermarktKaufenController>, IListenerEventPayload<TransfermarktEventPayload>
    {
        /// <summary>
        /// Set only when a buy is let through, and cleared on every Update.
        /// </summary>
        private FussballspielerCandidate verpflichteterCandidate;

        private ITransfermarktRepository TransfermarktRepository
        {
            get
            {
                return IoC.Get<ITransfermarktRepository>();
            }
        }

        public TransfermarktKaufenWorkflow(Guid parentWorkflowId) : base(parentWorkflowId)
        {
        }

        public override void Init()
        {
            base.Init();
            IoC.Get<IPublishSubscribe>().Subscribe<TransfermarktRepositoryEvents>(GetType().Name, TransfermarktRepositoryEvent);
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<TransfermarktRepositoryEvents>(GetType().Name);
            base.Exit();
        }

        public bool IsHandled(TransfermarktEventPayload eventPayload)
        {
            // An inactive tab lets every event pass, so only the visible tab reacts.
            if (!isActive)
            {
                return false;
            }

            switch (eventPayload.Event)
            {
                case TransfermarktEvents.HighlightSpieler:
                    Controller.HighlightCandidate(eventPayload.Candidate);
                    return true;
                case TransfermarktEvents.EndHighlight:
                    Controller.HideHighlighting();
                    return true;
                case TransfermarktEvents.KaufeSpieler:
                    // True consumes the buy event because a blocking popup was shown. False lets
                    // other listeners carry out the purchase.
                    return IsKaufenBlocked(eventPayload.Candidate);
            }

            return false;
        }

        public override void Update()
        {
            base.Update();

            // nach dem Kauf: der Spieler ist im Kader
            if (verpflichteterCandidate != null && IoC.Get<IFussballspielerRepository>().GetAll().Any(x => x.Id == verpflichteterCandidate.Id))
            {
                // The candidate is re-read from the player repository, so the popup shows the
                // squad's version of the player.
                FussballspielerCandidate candidate = IoC.Get<IFussballspielerRepository>().GetCandidate(verpflichteterCandidate.Id);
                new TransfermarktPopupWorkflow(new TransfermarktPopupModel(TransfermarktPopupType.FussballspielerVerpflichtet, candidate, Controller.CurrentTeamSize, Controller.UpperKaderLimit)).Init();
            }

            // Cleared whether or not the player arrived, so the success check runs only on the
            // first Update after the buy was let through.
            verpflichteterCandidate = null;
        }

        protected override void SetupData()
        {
            base.SetupData();
            Controller.AngeboteWrapper = TransfermarktRepository.GetAngeboteWrapper();
            // Takes the first instance of the transfer market building type.
            Controller.GebaeudeWrapper = IoC.Get<IGebaeudeRepository>().GetGebaeudeInstancesByGebaeudeTyp(GebaeudeTyp.Transfermarkt).First();
            // The team size is the number of players currently in the repository.
            Controller.CurrentTeamSize = IoC.Get<IFussballspielerRepository>().GetAll().Count;
            Controller.UpperKaderLimit = IoC.Get<IMannschaftsquatierRepository>().GetKaderlimit();
        }

        /// <summary>
        /// Kader voll oder zu wenig Geld: das Popup statt des Kaufs
        /// </summary>
        private bool IsKaufenBlocked(FussballspielerCandidate candidate)
        {
            Resource price = Controller.AngeboteWrapper.GetPriceForCandidate(candidate);
            // The squad limit is checked before the price, so a full squad shows the limit popup
            // even if funds are short. Candidates allowed to exceed the limit skip this check.
            if (!TransfermarktRepository.CanExceedKaderlimit(candidate) && IoC.Get<IMannschaftsquatierRepository>().IsExceedingKaderlimit(1))
            {
                new TransfermarktPopupWorkflow(new TransfermarktPopupModel(TransfermarktPopupType.KaderlimitReached, candidate, Controller.CurrentTeamSize, Controller.UpperKaderLimit)).Init();
                return true;
            }

            // The price comes from the current offers, and the resources repository decides
            // whether it can be paid.
            if (!IoC.Get<IResourcesRepository>().HasEnough(price))
            {
                new TransfermarktPopupWorkflow(new TransfermarktPopupModel(TransfermarktPopupType.NotEnoughResource, price, false)).Init();
                return true;
            }

            verpflichteterCandidate = candidate;
            return false;
        }

        private void TransfermarktRepositoryEvent(TransfermarktRepositoryEvents transfermarktRepositoryEvent)
        {
            switch (transfermarktRepositoryEvent)
            {
                case TransfermarktRepositoryEvents.NewAngeboteAvailable:
                    // When new offers arrive, the data is reloaded first and then the controller
                    // is told that the old offers expired.
                    SetupData();
                    Controller.OnAngeboteAbgelaufen();
                    break;
                case TransfermarktRepositoryEvents.NewAngeboteAbgeholt:
                    Controller.SetAngeboteFlyUpText();
                    break;
            }
        }
    }
}

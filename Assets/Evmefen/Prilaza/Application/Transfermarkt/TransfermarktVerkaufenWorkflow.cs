/*
 * Drives the selling tab of the transfer market. On data setup it copies the current sale offers,
 * the squad size and the squad limit from repositories into the controller. While the tab is
 * active it reacts to market events: highlight events go to the controller, and a sell attempt is
 * checked against the per-position squad limit, which opens a popup when the sale must not go
 * through.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
using Evmefen.Framework.Application.Tabs;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application.Transfermarkt
{
    public class TransfermarktVerkaufenWorkflow : TabItemWorkflow<TransfermarktVerkaufenController>, IListenerEventPayload<TransfermarktEventPayload>
    {
        /// <summary>
        /// Resolved through IoC on each access instead of being kept in a field.
        /// </summary>
        private ITransfermarktRepository TransfermarktRepository
        {
            get
            {
                return IoC.Get<ITransfermarktRepository>();
            }
        }

        public TransfermarktVerkaufenWorkflow(Guid parentWorkflowId) : base(parentWorkflowId)
        {
        }

        public bool IsHandled(TransfermarktEventPayload eventPayload)
        {
            // While the tab is inactive, no event counts as handled here, sell attempts included.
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
                case TransfermarktEvents.TryVerkaufeSpieler:
                    // True only when the sale is blocked and the popup has been opened; otherwise
                    // false, so this tab leaves the event unhandled.
                    return IsVerkaufenBlocked(eventPayload.Candidate);
            }

            return false;
        }

        protected override void SetupData()
        {
            // The base setup runs first, and the three controller values below are set after it.
            base.SetupData();
            Controller.VerkaufenAngebote = TransfermarktRepository.GetVerkaufenAngebote();
            // The squad size is the count of every player the player repository returns.
            Controller.CurrentTeamSize = IoC.Get<IFussballspielerRepository>().GetAll().Count;
            Controller.UpperKaderLimit = IoC.Get<IMannschaftsquatierRepository>().GetKaderlimit();
        }

        /// <summary>
        /// Die Mindestanzahl der Position ist erreicht: das Popup statt des Verkaufs
        /// </summary>
        private bool IsVerkaufenBlocked(FussballspielerCandidate candidate)
        {
            // When the position limit is not reached, the sale is not blocked and no popup is
            // shown.
            if (!TransfermarktRepository.IsPositionsLimitReached(candidate.Entity.Position))
            {
                return false;
            }

            int limit = TransfermarktRepository.GetPositionsKaderlimit(candidate.Entity.Position);
            // The popup workflow is created and initialised at once, carrying the candidate and
            // the position's squad limit for display.
            new TransfermarktPopupWorkflow(new TransfermarktPopupModel(TransfermarktPopupType.PositionLimitReached, candidate, limit)).Init();
            return true;
        }
    }
}

/*
 * Runs a transfer market popup built from a model, which is handed to the controller before
 * Controller.Init is called. OK closes the popup and consumes the event. ToShop,
 * ConfirmHoleAngebote and ToMannschaftsquatier also close it but return false, so other listeners
 * still act on them.
 */
using System;
using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Application.Transfermarkt
{
    public class TransfermarktPopupWorkflow : ControllerWorkflow<TransfermarktPopupController>, IListenerEventPayload<TransfermarktEventPayload>
    {
        private readonly TransfermarktPopupModel model;

        public TransfermarktPopupWorkflow(TransfermarktPopupModel model)
        {
            this.model = model;
        }

        public bool IsHandled(TransfermarktEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TransfermarktEvents.OkPopUpClicked:
                    Exit();
                    return true;
                case TransfermarktEvents.ToShop:
                case TransfermarktEvents.ConfirmHoleAngebote:
                case TransfermarktEvents.ToMannschaftsquatier:
                    Exit();
                    // Returning false after Exit lets the listener that opens the shop, fetches
                    // offers or opens the squad screen still receive the event.
                    return false;
            }

            return false;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            Controller.Model = model;
            Controller.Init();
            base.ControllerLoaded(isFinishedCallback);
        }
    }
}

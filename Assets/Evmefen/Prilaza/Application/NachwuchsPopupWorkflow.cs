/*
 * Shows a popup for a family's new offspring, with the father set as the old candidate when the
 * controller loads. Its one handled event opens the promotion card for the son and then closes
 * this popup.
 */
using System;
using Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup;
using Evmefen.Prilaza.Presentation.Features.NachwuchsPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Application
{
    public class NachwuchsPopupWorkflow
        : ControllerWorkflow<NachwuchsPopupController>
            , IPresentationActivatable
            , IListenerEventPayload<NachwuchsPopupEventsPayload>
    {
        /// <summary>
        /// Supplies the father shown when loading and the son promoted on request.
        /// </summary>
        private readonly FamilyContainer familyContainer;

        public NachwuchsPopupWorkflow(FamilyContainer familyContainer)
        {
            this.familyContainer = familyContainer;
            // Exiting this popup removes only this workflow.
            OnlyRemoveMyself = true;
        }

        /// <summary>
        /// Only ShowFussballspielerPromotionCard is handled: the son's promotion workflow starts
        /// before Exit, and true is returned. Other events return false.
        /// </summary>
        public bool IsHandled(NachwuchsPopupEventsPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case NachwuchsPopupEvents.ShowFussballspielerPromotionCard:
                {
                    new FussballspielerPromotionWorkflow(familyContainer.Son).Init();
                    Exit();
                    return true;
                }
            }

            return false;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            SetupData();
            Controller.Init();

            base.ControllerLoaded(isFinishedCallback);
        }
        
        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.NachwuchsPopup;
        }

        private void SetupData()
        {
            Controller.OldCandidate = familyContainer.Father;
        }
    }
}

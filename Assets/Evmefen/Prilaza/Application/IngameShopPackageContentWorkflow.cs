/*
 * Shows the contents of one shop package and hands a buy request back to the shop. The caller must
 * use Init(container), because ControllerLoaded passes the stored container to the controller. A
 * BuyButton press queues a Buy notification through RegisterOnExit and then exits.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.IngameShopItemDetail;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using System;

namespace Evmefen.Prilaza.Application {
    public class IngameShopPackageContentWorkflow : ControllerWorkflow<IngameShopPackageContentController>, IListenerEventPayload<IngameShopItemDetailEvents> {

        #region Fields

        /// <summary>
        /// Set only by Init(container); stays null if the workflow is started through the
        /// parameterless base Init.
        /// </summary>
        private IngameShopContainerWrapper selectedContainer;

        #endregion Fields

        #region Construction

        public IngameShopPackageContentWorkflow() {
        }

        #endregion Construction

        #region Methods

        /// <summary>
        /// The container is stored before base.Init, so it is there when the controller loads.
        /// </summary>
        public void Init(IngameShopContainerWrapper containerToDisplay) {
            this.selectedContainer = containerToDisplay;
            base.Init();
        }

        #endregion Methods

        #region IListenerEventPayload implementation

        public bool IsHandled(IngameShopItemDetailEvents eventPayload) {
            switch(eventPayload) {
                case IngameShopItemDetailEvents.Buy:
                    // Returns false for Buy, so the Buy this workflow sends itself is not reported
                    // as handled here.
                    return false;

                case IngameShopItemDetailEvents.BuyButton:
                    // The Buy notification is queued through RegisterOnExit before Exit is called,
                    // which ties it to this popup's exit.
                    RegisterOnExit(() => {
                        EventSystem.Notify<IngameShopItemDetailEvents>(
                            IngameShopItemDetailEvents.Buy
                        );
                    });
                    Exit();
                    return true;
            }

            return false;
        }

        #endregion IListenerEventPayload implementation

        #region ControllerWorkflow implementation

        /// <summary>
        /// Init comes before the base call, so the controller has its container before the
        /// load-finished callback runs.
        /// </summary>
        protected override void ControllerLoaded(Action isFinishedCallback) {
            Controller.Init(selectedContainer);
            base.ControllerLoaded(isFinishedCallback);
        }

        #endregion ControllerWorkflow implementation
    }
}

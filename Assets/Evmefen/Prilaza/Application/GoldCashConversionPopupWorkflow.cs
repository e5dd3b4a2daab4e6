/*
 * Shows a popup that offers to buy the missing cash for a price in gold. GetConversionModel
 * computes the missing cash for the stored cost, the gold price from the data package formula and
 * whether enough gold is held. The controller receives that model on load, and the model is built
 * again on submit, so the gold check uses current resources. Every outcome calls Exit and reports
 * to the callback helper as complete or aborted.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using System;

namespace Evmefen.Prilaza.Application {

    public class GoldCashConversionPopupWorkflow : ControllerWorkflow<GoldCashConversionPopupController>, IListenerEventPayload<GoldCashConversionViewEvent> {

        /// <summary>
        /// The helper is told of every outcome of the popup, whether it is submitted, rejected or
        /// cancelled.
        /// </summary>
        private IGoldCashConversionHelper callbackHelper;
        private Resource cost;

        #region Construction

        public GoldCashConversionPopupWorkflow(Resource cost, IGoldCashConversionHelper callbackHelper) {
            this.callbackHelper = callbackHelper;
            this.cost = cost;
        }

        #endregion Construction

        #region ControllerWorkflow implementation

        /// <summary>
        /// Every event value reports handled, including ones with no case.
        /// </summary>
        public bool IsHandled(GoldCashConversionViewEvent eventPayload) {
            switch(eventPayload) {
                case GoldCashConversionViewEvent.submited:
                    GoldCashConversionPopupModel convertModel = GetConversionModel();
                    // If the gold has run out since the popup opened, the purchase is skipped and
                    // the helper gets an abort.
                    if(!IoC.Get<IResourcesRepository>().HasEnough(convertModel.PriceGold)) {
                        callbackHelper.OnGoldCashConversionAborted();
                        Exit();
                        return true;
                    }
                    // The repository callback calls Exit first and then reports success or failure
                    // to the helper.
                    IoC.Get<IResourcesRepository>().BuyNeededCashByGold(cost, success => {
                        Exit();
                        if(success) {
                            callbackHelper.OnGoldCashConversionComplete();
                        } else {
                            callbackHelper.OnGoldCashConversionAborted();
                        }
                    });

                    break;

                // On abort the popup exits before the helper is notified, the same order the
                // purchase callback uses.
                case GoldCashConversionViewEvent.aborted:
                    Exit();
                    callbackHelper.OnGoldCashConversionAborted();
                    break;
            }

            return true;
        }

        protected override void ControllerLoaded(Action isFinishedCallback) {
            Controller.Init(GetConversionModel());
            base.ControllerLoaded(isFinishedCallback);
        }

        #endregion ControllerWorkflow implementation

        /// <summary>
        /// Only the part of cost.Value the player lacks is priced, so the gold price grows with the
        /// shortfall and not with the full cost.
        /// </summary>
        private GoldCashConversionPopupModel GetConversionModel() {
            int neededCash = IoC.Get<IResourcesRepository>().GetNeededCash(cost.Value);
            var goldCashFormula = IoC.Get<IDataPackageRepository>().GetGoldCashFormula();
            int priceGold = goldCashFormula.CashToGold(neededCash);
            GoldCashConversionPopupModel model = new GoldCashConversionPopupModel {
                NeededCash = new Resource {
                    Type = ResourceType.Euro,
                    Value = neededCash
                },
                PriceGold = new Resource {
                    Type = ResourceType.PrilazaCoins,
                    Value = priceGold
                }
            };
            model.HasEnoughResources = IoC.Get<IResourcesRepository>().HasEnough(model.PriceGold);
            return model;
        }
    }
}

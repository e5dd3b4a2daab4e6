/*
 * Shows the current special offer and runs its purchase. Init goes on only when the repository
 * returns a current offer, which is stored and then handed to the controller on load. A buy click
 * publishes a try event, then either shows an OK popup while another payment is running or starts
 * the store purchase. A confirmed purchase asks the repository to complete the offer, whose
 * callback hides this view, opens the lootbox claim and defers a promotion workflow until exit.
 * ClaimedDone from the lootbox ends the workflow, and all tracking goes out as published events.
 */
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Logging;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Prilaza.Presentation.Features.Bootstrap;
using Evmefen.Prilaza.Presentation.Features.ClaimLootbox;
using Evmefen.Prilaza.Presentation.Features.SpecialOffer;
using Evmefen.Framework.Application;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Shared.Command;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Evmefen.Prilaza.Application {
    public class SpecialOfferWorkflow : ControllerWorkflow<SpecialOfferController>, IListenerEventPayload<SpecialOfferViewEventPayload>, IListenerEventPayload<ClaimLootboxEvents> {
        /// <summary>
        /// Set only in Init after the null check; every later method reads it and relies on Init
        /// having passed that check.
        /// </summary>
        private SpecialOfferWrapper offerWrapper;
        public override void Init() {
            SpecialOfferWrapper wrapper = IoC.Get<ISpecialOfferRepository>().GetCurrentOffer();
            // With no current offer, base.Init is skipped, so the workflow never starts and the
            // controller is never loaded.
            if (wrapper == null) return;

            offerWrapper = wrapper;
            base.Init();
        }

        public bool IsHandled(SpecialOfferViewEventPayload eventPayload) {
            SpecialOfferEventType type = eventPayload.RisingEvent;
            switch (type) {
                case SpecialOfferEventType.OnBuyingOfferClicked:
                    // Returns BuyOffer's result, which is always true.
                    return BuyOffer();
                case SpecialOfferEventType.OnOfferExpired:
                    // Expiry exits but falls through to return false, as the tooltip case does.
                    Exit();
                    break;
                case SpecialOfferEventType.LootboxInfoClicked:
                    string text = IoC.Get<ILoca>().Get("_UI_OFFER_LOOTBOX_POPUP_TOOLTIP_DROPCHANCES_STARTERBOX_");
                    ToolTipBoxModel model = new ToolTipBoxModel(text);
                    new ToolTipBoxWorkflow().Init(model);
                    break;
            }

            return false;
        }

        public bool IsHandled(ClaimLootboxEvents eventPayload) {
            // Only ClaimedDone is handled; other values return false so other listeners can take
            // them.
            if (eventPayload != ClaimLootboxEvents.ClaimedDone)
                return false;

            // Exiting runs the callback registered in ConsumeSpecialOffer, which opens the
            // promotion workflow once the lootbox claim is done.
            Exit();
            return true;
        }

        protected override void ControllerLoaded(System.Action isFinishedCallback) {
            Controller.Init(offerWrapper);
            base.ControllerLoaded(isFinishedCallback);
        }

        protected override void WorkflowIsReady() {
            base.WorkflowIsReady();

            // Sent from WorkflowIsReady, so the display event follows controller initialisation
            // with the offer.
            ITrackingProperties properties = new SpecialOfferDisplayedTrackingProperties(offerWrapper).Init();
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.SpecialOfferDisplayed, properties));
        }

        private bool BuyOffer() {
            // Published before the in-progress check, so a try is tracked even when the purchase
            // is then blocked.
            ITrackingProperties properties = new PurchaseTryEventTrackingProperties(offerWrapper).Init();
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PurchaseTryEvent, properties));
            
            // A second purchase while one is running only shows an OK popup whose yes and no
            // events are both IsPaymentInProgress, and Purchase is not called.
            if (IoC.Get<IInAppPaymentManager>().IsPaymentInProgress) {
                string titleTag = IoC.Get<ILoca>().Get("_INTERFACE_TITLE_PAYMENTINPROGRESS_");
                string messageTag = IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_PAYMENTINPROGRESS_");

                PromptPopupModel<BootstrapEvents> paymentAlreadyRunningBox = new PromptPopupModel<BootstrapEvents>(
                    titleTag, messageTag, PromptPopupType.Ok, BootstrapEvents.IsPaymentInProgress, BootstrapEvents.IsPaymentInProgress, true);
                PromptPopupWorkflow<BootstrapEvents> workflow = new PromptPopupWorkflow<BootstrapEvents>();
                workflow.Model = paymentAlreadyRunningBox;
                workflow.Init();
                return true;
            }

            IoC.Get<IInAppPaymentManager>().Purchase(offerWrapper.Entity.StoreId, (result, product) => {
                if (result.ValidState == IngameShopPurchaseValidationResult.PurchaseConfirm) {
                    // Only a PurchaseConfirm result claims the offer; ConsumeSpecialOffer runs
                    // from the repository's callback.
                    IoC.Get<ISpecialOfferRepository>().PurchaseSpecialOffer(ConsumeSpecialOffer);
                    // Purchase tracking is queued on the command pipeline instead of running
                    // inside the store callback.
                    IoC.Get<ICommandPipeline>().Add(new ActionCommand(() => { TrackPurchase(product); }));
                }
                else {
                    // Any other validation state is tracked as a backend failure and raised as an
                    // HTTP error, and the offer is not claimed.
                    ITrackingProperties failedProperties = new PurchaseBackendFailedEventTrackingProperties(product, result).Init();
                    IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PurchaseBackendValidationFailedEvent, failedProperties));
                    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
                }
            });

            return true;
        }

        private void ConsumeSpecialOffer(SpecialOffersPurchaseWrapper purchaseWrapper) {
            // The offer view is deactivated but the workflow stays alive until the lootbox reports
            // ClaimedDone.
            DeactivatePresentation();
            new ClaimLootboxWorkflow(purchaseWrapper.LootboxWrapper, false).Init();

            // Deferred to exit so the promotion for the candidate appears only after the lootbox
            // claim closes.
            RegisterOnExit(() => {
                new FussballspielerPromotionWorkflow(purchaseWrapper.Candidate).Init();                
            });
            
            IoC.Get<ICommandPipeline>().Add(new ActionCommand(() => { TrackConsume(purchaseWrapper.LootboxWrapper); }));
        }

        private void TrackConsume(LootboxContentWrapper lootboxWrapper) {
            ITrackingProperties properties = new SpecialOfferPurchaseTrackingProperties(offerWrapper, lootboxWrapper).Init();
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.SpecialOfferPurchase, properties));
        }

        private void TrackPurchase(Product product) {
            // The exchange status looked up by store-specific id supplies the price sent to
            // AppsFlyer and to the revenue event.
            EuroExchangeStatus euroExchange = IoC.Get<IInAppPaymentManager>().GetEuroExchange(product.definition.storeSpecificId);

            IoC.Get<IAppsFlyer>().SendPurchaseEvent(euroExchange.Price);

            ITrackingProperties successProperties =
                new PurchaseSuccessEventTrackingProperties(product, offerWrapper.Entity.CoinsAmount, offerWrapper.Entity.CashAmount, euroExchange).Init();
            IoC.Get<IPublishSubscribe>().Publish<ITrackingEvent>(new AmplitudeEvent(TrackingEvents.PurchaseSuccessEvent, successProperties));
            IoC.Get<IPublishSubscribe>().Publish<IRevenueEvent>(new AmplitudeRevenueEvent(RevenueEvents.RevenueStorePurchase, product.definition.storeSpecificId, euroExchange.Price));
        }
    }
}

/*
 * Runs the in-game shop screen. ControllerLoaded fills the controller with the categories, the
 * start position and both currency amounts, then subscribes to resource changes so the amounts
 * stay current. Exit removes that subscription under the same type-name key. A Buy from the item
 * detail screen passes through ordered checks: locked category, real-money store item,
 * affordability, and finally a purchase with in-game currency. Every successful purchase ends in a
 * ContainerBought event, which opens the lootbox claim when there is content. The unlock-category
 * events run a prompt popup and buy the category on confirm.
 */
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.IngameShopItemDetail;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Generic.PromptPopup;
using Evmefen.Prilaza.Domain;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class IngameShopWorkflow :
        ControllerWorkflow<IngameShopController>,
        IListenerEventPayload<IngameShopPayload>,
        IListenerEventPayload<IngameShopItemDetailEvents>,
        IListenerEventPayload<IngameShopUnlockKategorieEvent>
    {
        /// <summary>
        /// Stored before base.Init and read in ControllerLoaded to choose the section the shop
        /// opens at.
        /// </summary>
        private IngameShopStartPosition startPosition;

        #region Repos
        public IIngameShopRepository IngameShopRepository
        {
            get { return IoC.Get<IIngameShopRepository>(); }
        }

        public IResourcesRepository ResourcesRepository
        {
            get { return IoC.Get<IResourcesRepository>(); }
        }
        #endregion

        public override void Init()
        {
            // The parameterless entry point opens the shop at the top.
            Init(IngameShopStartPosition.Top);
        }

        public void Init(IngameShopStartPosition startPosition)
        {
            this.startPosition = startPosition;
            base.Init();
        }

        public override void Exit()
        {
            // Uses the same GetType().Name key as the subscription in ControllerLoaded, so exactly
            // that listener is removed.
            IoC.Get<IPublishSubscribe>().Unsubscribe<ResourcesRepositoryEvents>(GetType().Name);
            base.Exit();
        }

        #region Event Handling Methods
        public bool IsHandled(IngameShopPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case IngameShopEvents.ContainerSelected:
                    // Selecting a container only records it. Buy later reads it back through
                    // GetLastSelectedContainer.
                    IngameShopRepository.SetSelectedContainer(eventPayload.Container);
                    return true;
                case IngameShopEvents.ContainerBought:
                    // Only containers with lootbox content open the claim flow. Others are still
                    // reported as handled.
                    if (eventPayload.Container.LootboxContentWrapper != null)
                    {
                        new ClaimLootboxWorkflow(eventPayload.Container.LootboxContentWrapper, true).Init();
                    }
                    return true;
            }

            return false;
        }

        public bool IsHandled(IngameShopItemDetailEvents eventPayload)
        {
            switch (eventPayload)
            {
                case IngameShopItemDetailEvents.Buy:
                    var container = IngameShopRepository.GetLastSelectedContainer();
                    // With nothing selected, the Buy event is consumed and nothing happens.
                    if (container == null)
                    {
                        return true;
                    }

                    // The checks run in this order, so a container in a locked category shows the
                    // unlock prompt even if it has a store id or is affordable.
                    if (container.Kategorie.IsLocked)
                    {
                        // This workflow listens for this event itself, so the prompt is opened by
                        // the IngameShopUnlockKategorieEvent overload below.
                        EventSystem.Notify(IngameShopUnlockKategorieEvent.UnlockKategorieInteracted);
                        return true;
                    }

                    if (!string.IsNullOrEmpty(container.Entity.StoreId))
                    {
                        BuyInStore(container);
                        return true;
                    }

                    // When the player cannot afford the container, the shop scrolls to the packs
                    // of the missing currency instead of buying.
                    if (!IngameShopRepository.CanBuyContainer(container))
                    {
                        ShowMissingResources(container.CurrencyType);
                        return true;
                    }

                    // The callback raises ContainerBought, which is handled above and may open the
                    // lootbox claim.
                    IngameShopRepository.BuyContainer(container, boughtContainer =>
                        EventSystem.Notify(new IngameShopPayload(IngameShopEvents.ContainerBought, boughtContainer)));
                    return true;
            }

            return false;
        }

        public bool IsHandled(IngameShopUnlockKategorieEvent eventPayload)
        {
            // The category always comes from the last selected container, the same one whose Buy
            // led to the unlock prompt.
            var kategorie = IngameShopRepository.GetLastSelectedContainer().Kategorie;
            switch (eventPayload)
            {
                case IngameShopUnlockKategorieEvent.UnlockKategorieInteracted:
                    var loca = IoC.Get<ILoca>();
                    var popupWorkflow = new PromptPopupWorkflow<IngameShopUnlockKategorieEvent>();
                    // The title is the localised category name. The text is the localised unlock
                    // line followed by the price. OK and Cancel raise the Confirmed and Cancel
                    // events, which come back to this method; Cancel reaches the final return
                    // false.
                    popupWorkflow.Model = new PromptPopupModel<IngameShopUnlockKategorieEvent>(
                        loca.Get(kategorie.Entity.Name),
                        loca.Get("_INTERFACE_CONTENT_SHOP_KATEGORIE_FREISCHALTEN_") + " " + kategorie.Price,
                        PromptPopupType.OkCancel,
                        IngameShopUnlockKategorieEvent.ConfirmedUnlockKategorieInteracted,
                        IngameShopUnlockKategorieEvent.CancelUnlockKategorieInteracted);
                    popupWorkflow.Init();
                    return true;
                case IngameShopUnlockKategorieEvent.ConfirmedUnlockKategorieInteracted:
                    // The confirmed unlock repeats the affordability check, because the player's
                    // funds may have changed while the prompt was open.
                    if (!IngameShopRepository.CanBuyKategorie(kategorie))
                    {
                        ShowMissingResources(kategorie.ResourceType);
                        return true;
                    }

                    IngameShopRepository.BuyKategorie(kategorie, boughtKategorie => { });
                    return true;
            }

            return false;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Runs once the controller exists, which is why the subscription is made here:
        /// ResourcesRepositoryEvent writes to Controller.
        /// </summary>
        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            Controller.Init(
                IngameShopRepository.GetCategories(),
                startPosition,
                ResourcesRepository.Get(ResourceType.Euro),
                ResourcesRepository.Get(ResourceType.PrilazaCoins));

            IoC.Get<IPublishSubscribe>().Subscribe<ResourcesRepositoryEvents>(GetType().Name, ResourcesRepositoryEvent);

            base.ControllerLoaded(isFinishedCallback);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Ein Paket für echtes Geld kauft der Store; erst wenn das Backend den Kauf bestätigt, gibt es den Inhalt
        /// </summary>
        private void BuyInStore(IngameShopContainerWrapper container)
        {
            IoC.Get<IInAppPaymentManager>().Purchase(container.Entity.StoreId, (result, product) =>
            {
                // Any result other than PurchaseConfirm is reported as an HTTP error, and no
                // contents are granted.
                if (result.ValidState != IngameShopPurchaseValidationResult.PurchaseConfirm)
                {
                    EventSystem.Notify(CommunicationErrorEvent.HttpError);
                    return;
                }

                // The contents are credited first, then the same ContainerBought path as a
                // currency purchase runs.
                IngameShopRepository.RaiseResources(container);
                EventSystem.Notify(new IngameShopPayload(IngameShopEvents.ContainerBought, container));
            });
        }

        /// <summary>
        /// Zu wenig Geld: der Shop zeigt die Pakete der fehlenden Währung
        /// </summary>
        private void ShowMissingResources(ResourceType currencyType)
        {
            // Euro maps to the Cash section and every other currency to Coins. For example, a
            // PrilazaCoins shortage shows Coins.
            Controller.ShowPosition(currencyType == ResourceType.Euro ? IngameShopStartPosition.Cash : IngameShopStartPosition.Coins);
        }

        private void ResourcesRepositoryEvent(ResourcesRepositoryEvents ev)
        {
            // Only cash and coin changes refresh the controller. Any other repository event is
            // ignored.
            switch (ev)
            {
                case ResourcesRepositoryEvents.CashChanged:
                    Controller.CashChanged(ResourcesRepository.Get(ResourceType.Euro));
                    break;
                case ResourcesRepositoryEvents.CoinsChanged:
                    Controller.CoinsChanged(ResourcesRepository.Get(ResourceType.PrilazaCoins));
                    break;
            }
        }
        #endregion
    }
}

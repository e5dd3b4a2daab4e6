using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.IngameShopItemDetail;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class IngameShopWorkflow :
        ControllerWorkflow<IngameShopController>,
        IListenerEventPayload<IngameShopPayload>,
        IListenerEventPayload<IngameShopItemDetailEvents>
    {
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
            Init(IngameShopStartPosition.Top);
        }

        public void Init(IngameShopStartPosition startPosition)
        {
            this.startPosition = startPosition;
            base.Init();
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<ResourcesRepositoryEvents>(GetType().Name);
            base.Exit();
        }

        #region Event Handling Methods
        public bool IsHandled(IngameShopPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case IngameShopEvents.ContainerSelected:
                    IngameShopRepository.SetSelectedContainer(eventPayload.Container);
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
                    if (container == null || !IngameShopRepository.CanBuyContainer(container))
                    {
                        return true;
                    }

                    IngameShopRepository.BuyContainer(container, boughtContainer =>
                        EventSystem.Notify(new IngameShopPayload(IngameShopEvents.ContainerBought, boughtContainer)));
                    return true;
            }

            return false;
        }
        #endregion

        #region Protected Methods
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
        private void ResourcesRepositoryEvent(ResourcesRepositoryEvents ev)
        {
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

/*
 * Runs the screen of an item building identified by its instance id. ControllerLoaded and
 * UpdateView both pass the building wrapper and its reward item from the repository. The upgrade
 * button starts AufwertenWorkflow for this building. Touching an item claims it and updates its
 * lock. The ItemClaimed event opens the gift screen with the lootbox content and then reloads the
 * view. The training item detail button opens ItemDetailsWorkflow with switching enabled.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.ItemGebaeude;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
    public class ItemGebaeudeWorkflow :
        ControllerWorkflow<ItemGebaeudeController>,
        IListenerEventPayload<ItemGebaeudePayload>,
        IListenerEventPayload<TrainingsgebaeudePayload>
    {
        /// <summary>
        /// Every repository call and child workflow in this class is scoped to this building
        /// instance.
        /// </summary>
        private readonly long gebaeudeInstanceId;

        public ItemGebaeudeWorkflow(long gebaeudeInstanceId)
        {
            this.gebaeudeInstanceId = gebaeudeInstanceId;
        }

        #region Repos
        public IGebaeudeRepository GebaeudeRepository
        {
            get { return IoC.Get<IGebaeudeRepository>(); }
        }

        public IItemFreischaltungRepository ItemFreischaltungRepository
        {
            get { return IoC.Get<IItemFreischaltungRepository>(); }
        }
        #endregion

        #region Event Handling Methods
        public bool IsHandled(ItemGebaeudePayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case ItemGebaeudeEvents.AufwertenButtonInteracted:
                    new AufwertenWorkflow().Init(gebaeudeInstanceId);
                    return true;
                case ItemGebaeudeEvents.ItemInteracted:
                    // The claim is registered and the lock display updated right away. The gift
                    // itself is shown only when ItemClaimed arrives.
                    ItemFreischaltungRepository.Claim(eventPayload.UniqueId, gebaeudeInstanceId);
                    Controller.UpdateSchloss(eventPayload.UniqueId);
                    return true;
                case ItemGebaeudeEvents.ItemClaimed:
                    // The gift screen opens first, then the view reloads from the repository so
                    // the claimed item's new state shows.
                    new ItemGiftWorkflow(ItemFreischaltungRepository.GetLootBoxContentWrapper(eventPayload.UniqueId)).Init();
                    UpdateView();
                    return true;
            }

            return false;
        }

        public bool IsHandled(TrainingsgebaeudePayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case TrainingsgebaeudeEvent.TrainingsItemDetailButtonInteracted:
                    // Passing true for canSwitch lets the details screen enable switching and the
                    // Use button.
                    new ItemDetailsWorkflow(eventPayload.TrainingsItemWrapper, true, gebaeudeInstanceId).Init();
                    return true;
            }

            return false;
        }
        #endregion

        #region Protected Methods
        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            Controller.Init(
                GebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId),
                GebaeudeRepository.GetRewardItemEntity(gebaeudeInstanceId));

            base.ControllerLoaded(isFinishedCallback);
        }

        /// <summary>
        /// Identifies this screen as ItemGebaeude to the base workflow.
        /// </summary>
        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.ItemGebaeude;
        }
        #endregion

        #region Private Methods
        private void UpdateView()
        {
            Controller.UpdateView(
                GebaeudeRepository.GetGebaeudeWrapper(gebaeudeInstanceId),
                GebaeudeRepository.GetRewardItemEntity(gebaeudeInstanceId));
        }
        #endregion
    }
}

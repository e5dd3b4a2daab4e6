/*
 * Shows the details of one training item. Next and Before step through all items of the same type
 * and wrap around at the ends. Use closes the screen and asks the training building to start a
 * training in its next free slot. ControllerLoaded decides whether the item can be used: switching
 * must be allowed, at least one item must be in stock, and the building must allow that item type.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.ItemDetails;
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
    public class ItemDetailsWorkflow :
        ControllerWorkflow<ItemDetailsController>,
        IListenerEventPayload<ItemDetailsEvents>
    {
        private readonly bool canSwitch;
        private readonly long gebaeudeInstanceId;
        /// <summary>
        /// Not readonly, because SwitchItem replaces it with the item it steps to.
        /// </summary>
        private TrainingsitemWrapper itemWrapper;

        public ItemDetailsWorkflow(TrainingsitemWrapper itemWrapper, bool canSwitch, long gebaeudeInstanceId)
        {
            this.itemWrapper = itemWrapper;
            this.canSwitch = canSwitch;
            this.gebaeudeInstanceId = gebaeudeInstanceId;
        }

        #region Repos
        public ITrainingsRepository TrainingsRepository
        {
            get { return IoC.Get<ITrainingsRepository>(); }
        }

        public IGebaeudeRepository GebaeudeRepository
        {
            get { return IoC.Get<IGebaeudeRepository>(); }
        }
        #endregion

        #region Event Handling Methods
        public bool IsHandled(ItemDetailsEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ItemDetailsEvents.Next:
                    SwitchItem(1);
                    return true;
                case ItemDetailsEvents.Before:
                    SwitchItem(-1);
                    return true;
                case ItemDetailsEvents.Use:
                    // The screen exits first. The StartTraining payload then carries this
                    // building's next free slot and the item currently shown.
                    Exit();
                    EventSystem.Notify(new TrainingsgebaeudePayload(
                        TrainingsgebaeudeEvent.StartTraining,
                        TrainingsRepository.GetNextFreeSlotInBuilding(gebaeudeInstanceId),
                        itemWrapper));
                    return true;
            }

            return false;
        }
        #endregion

        #region Protected Methods
        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            long gebaeudeId = GebaeudeRepository.GetGebaeudeIdByGebaeudeInstanceId(gebaeudeInstanceId);
            // Slot availability goes to the controller separately from canBeUsed, so the view can
            // tell "no free slot" apart from "not usable".
            bool isSlotFree = TrainingsRepository.IsAnySlotFreeInBuilding(gebaeudeInstanceId);
            // nur im Trainingsgebäude (dort kann gewechselt werden) lässt sich das Item einsetzen
            bool canBeUsed = canSwitch && itemWrapper.Amount > 0 && TrainingsRepository.GetAllowedTrainings(gebaeudeId).Contains(itemWrapper.Entity.Typ);

            // The building name is looked up from the building id, which is resolved from the
            // instance id.
            Controller.Init(itemWrapper, GebaeudeRepository.GetTrainingsGebaeudeName(gebaeudeId), canSwitch, isSlotFree, canBeUsed);

            base.ControllerLoaded(isFinishedCallback);
        }
        #endregion

        #region Private Methods
        private void SwitchItem(int direction)
        {
            List<TrainingsitemWrapper> items = TrainingsRepository.GetItems(itemWrapper.Entity.Typ);
            // If the current item is no longer in the list, FindIndex gives -1. Next then lands on
            // index 0.
            int index = items.FindIndex(x => x.Entity.Id == itemWrapper.Entity.Id);

            // Adding Count keeps the sum non-negative for direction -1, because C# % keeps the
            // sign of the dividend. With 5 items: index 0 with Before gives (0-1+5)%5 = 4, and
            // index 4 with Next gives (4+1+5)%5 = 0.
            itemWrapper = items[(index + direction + items.Count) % items.Count];
            Controller.UpdateView(itemWrapper, GebaeudeRepository.GetTrainingsGebaeudeName(GebaeudeRepository.GetGebaeudeIdByGebaeudeInstanceId(gebaeudeInstanceId)));
        }
        #endregion
    }
}

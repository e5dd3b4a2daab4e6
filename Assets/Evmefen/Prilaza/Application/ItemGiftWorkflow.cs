/*
 * Shows the lootbox contents given at construction. ControllerLoaded hands them to the controller,
 * and the Skip event exits the workflow. Any other gift event is left unhandled.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.ItemGift;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;

namespace Evmefen.Prilaza.Application
{
    public class ItemGiftWorkflow :
        ControllerWorkflow<ItemGiftController>,
        IListenerEventPayload<ItemGiftEvents>
    {
        private readonly LootboxContentWrapper lootboxContent;

        public ItemGiftWorkflow(LootboxContentWrapper lootboxContent)
        {
            this.lootboxContent = lootboxContent;
        }

        #region Event Handling Methods
        public bool IsHandled(ItemGiftEvents eventPayload)
        {
            switch (eventPayload)
            {
                // Skip is the only way this workflow closes itself.
                case ItemGiftEvents.Skip:
                    Exit();
                    return true;
            }

            return false;
        }
        #endregion

        #region Protected Methods
        protected override void ControllerLoaded(System.Action isFinishedCallback)
        {
            Controller.Init(lootboxContent);

            base.ControllerLoaded(isFinishedCallback);
        }
        #endregion
    }
}

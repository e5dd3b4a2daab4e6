/*
 * Drives the claim-lootbox screen. Once the controller is loaded, the workflow hands it the
 * lootbox content and the shop flag, and it forwards NextCardReady events to it. It also registers
 * an exit action that broadcasts ClaimedDone through the event system. LigaBelohnungWorkflow
 * listens for that ClaimedDone event to close itself, so this notification is what links the two
 * workflows.
 */
using System;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Features.ClaimLootbox;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
    public class ClaimLootboxWorkflow :
        ControllerWorkflow<ClaimLootboxController>,
        IListenerEventPayload<ClaimLootboxEvents>,
        IListenerEventPayload<PresentationEvents>
    {
        private readonly LootboxContentWrapper content;
        private bool isInShop = false;
        
        /// <summary>
        /// The constructor only stores the values; they are passed on to the controller in
        /// ControllerLoaded, once a controller is available.
        /// </summary>
        public ClaimLootboxWorkflow(LootboxContentWrapper content, bool isInShop = false)
        {
            this.content = content;
            this.isInShop = isInShop;
        }

        /// <summary>
        /// Returns true only for NextCardReady; every other ClaimLootboxEvents value, including the
        /// ClaimedDone this workflow raises itself, is reported as unhandled.
        /// </summary>
        public bool IsHandled(ClaimLootboxEvents eventPayload)
        {
            switch (eventPayload)
            {
                case ClaimLootboxEvents.NextCardReady:
                    Controller.NextCardReady();
                    return true;
            }
            return false;
        }

        protected override void ControllerLoaded(Action isFinishedCallback)
        {
            // The action is registered before Controller.Init, so the ClaimedDone notification is
            // attached however the workflow later exits.
            RegisterOnExit(() =>
            {
                IoC.Get<IEventSystem>().Notify(ClaimLootboxEvents.ClaimedDone);
            });
            Controller.Init(content, isInShop);
        }
    }
}

/*
 * Connects the own-matches controller to league events. On Init it hands the controller the model
 * and subscribes to league repository events, so every such event makes the controller reload its
 * matches. It switches between upcoming and past matches on request. Exit drops the subscription
 * before exiting the controller.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Presentation.Features.LigaSystem;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application.LigaSystem
{
    public class MeineLigaSpieleWorkflow : BaseWorkflow,
        IListenerEventPayload<MeineLigaSpieleEvents>
    {
        public MeineLigaSpieleController Controller;

        public override bool StopUnlockChain
        {
            get { return false; }
        }

        public void Init(MeineLigaSpieleController controller, LigaWrapper model)
        {
            base.Init();
            Controller = controller;

            Controller.Init(model);

            // The subscription key is the class name, matching the Unsubscribe in Exit. The event
            // value is ignored, so any repository event triggers UpdateSpiele.
            IoC.Get<IPublishSubscribe>().Subscribe<LigaRepositoryEvents>(this.GetClassName(), result =>
            {
                Controller.UpdateSpiele();
            });
        }

        public bool IsHandled(MeineLigaSpieleEvents eventPayload)
        {
            switch (eventPayload)
            {
                case MeineLigaSpieleEvents.ShowAnsteheneSpiele:
                    Controller.ShowAnstehendeSpiele();
                    return true;
                case MeineLigaSpieleEvents.ShowVergangeneSpiele:
                    Controller.ShowVergangeneSpiele();
                    return true;
                default:
                    return false;
            }
        }

        public override void Exit()
        {
            IoC.Get<IPublishSubscribe>().Unsubscribe<LigaRepositoryEvents>(this.GetClassName());
            Controller.Exit();
            base.Exit();
        }
    }
}

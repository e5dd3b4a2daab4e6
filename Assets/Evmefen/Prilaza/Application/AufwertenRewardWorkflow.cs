/*
 * Workflow for the upgrade reward screen: it passes the model given to Init to its controller once
 * loaded, and on exit it broadcasts that the reward screen is closing.
 */
using Evmefen.Prilaza.Presentation.Features.Aufwerten;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Application
{
    public class AufwertenRewardWorkflow : ControllerWorkflow<AufwertenRewardController>, IPresentationActivatable
	{
		private AufwertenModel model;
		
		public void Init(AufwertenModel previousModel)
		{
		    // Stored before base.Init because ControllerLoaded reads it.
		    model = previousModel;
			
			base.Init();
		}

        public override void Exit()
        {
			base.Exit();
			
			IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.AufwertenRewardClosing));
		}

		protected override void ControllerLoaded(System.Action isFinishedCallback)
		{
			Controller.Init(model);

			base.ControllerLoaded(isFinishedCallback);
		}
	}
}

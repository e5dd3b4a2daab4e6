/*
 * Runs the upgrade screen for one building, identified by an instance id that must be stored
 * through Init(long) before loading. A Freischalten event upgrades the building straight away. A
 * NotEnoughCash event opens a gold-to-cash conversion popup for the required resource, and the
 * upgrade only starts when that conversion completes. A successful upgrade may refresh training
 * hover states and then closes the workflow.
 */
using System;
using Evmefen.Prilaza.Application;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.Freischaltung;
using Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
	public class FreischaltungWorkflow : ControllerWorkflow<FreischaltungController>, IListenerEventPayload<FreischaltungEventPayload>, IPresentationActivatable
	{
		private long gebaeudeInstanceId;
		
		public bool IsHandled(FreischaltungEventPayload eventPayload)
		{
			// Freischalten and any unlisted event fall through to return false; only NotEnoughCash
			// returns true.
			switch (eventPayload.Events)
			{
			case FreischaltungEvents.Freischalten:
				RenoviereGebaeude();
				break;
			case FreischaltungEvents.NotEnoughCash:
				var requiredCash = GetGebaeude().GetRequiredResourceForAufwertung();
				// The callback params are an empty object because the completion handler ignores
				// its argument and just retries the upgrade.
				new GoldCashConversionPopupWorkflow(requiredCash, new GoldCashConversionCallbackHelper<object>
				{
					CallbackParams = new object(),
					OnGoldCashComplete = _ => RenoviereGebaeude()
				}).Init();
				return true;
			default:
				break;
			}
			return false;
		}
		
		public void Init(long gebaeudeInstanceId)
		{
			// The id must be set before Init, because ControllerLoaded and the event handlers look
			// the building up through it.
			this.gebaeudeInstanceId = gebaeudeInstanceId;

			Init();
		}

		protected override void ControllerLoaded(Action isFinishedCallback)
		{
			Controller.Init(GetGebaeude());

			base.ControllerLoaded(isFinishedCallback);
		}

        protected override ScreenTyp GetScreenTyp()
        {
            return ScreenTyp.GebaeudeRenovierung;
        }

		private GebaeudeWrapper GetGebaeude()
		{
			var gebaeudeRepo = IoC.Get<IGebaeudeRepository>();
			return gebaeudeRepo.GetGebaeudeWrapper(gebaeudeInstanceId);
		}

		private void RenoviereGebaeude()
		{
			var gebaeudeRepo = IoC.Get<IGebaeudeRepository>();
			// On a false result the callback returns early without calling Exit, so the screen
			// stays open.
			gebaeudeRepo.GebaeudeAufwerten(gebaeudeInstanceId, result =>
			{
				if (!result)
				{
					return;
				}
				
				// The wrapper is fetched again after the upgrade so the level it reports is the
				// current one.
				var gebaeude = IoC.Get<IGebaeudeRepository>().GetGebaeudeWrapper(gebaeudeInstanceId);
				// Only a building at level 0 that is a Training building triggers the hover-state
				// update; other types and levels skip straight to Exit.
				if (gebaeude.CurrentGebaeudeLevel == 0)
				{
					switch (gebaeude.Entity.GebaeudeTyp)
					{
						case GebaeudeTyp.Training:
							IoC.Get<IPublishSubscribe>()
								.Publish(HoverStateEvent.UpdateTrainingStates);
							break;
					}
				}
				
				Exit();
			});
		}
	}
}

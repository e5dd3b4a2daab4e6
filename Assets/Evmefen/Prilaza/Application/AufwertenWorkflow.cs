/*
 * Workflow for a building's upgrade screen, bound to the building instance id given to Init. It
 * reacts to upgrade events by performing the upgrade, buying a ZwischenItem or opening the shop
 * when it can't be bought, opening item details, and showing fly-out text. Closing and completion
 * notifications are queued with RegisterOnExit, so they go out when the screen exits.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Platform.Logging.Events;
using Evmefen.Prilaza.Presentation.Features.Aufwerten;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using System;
using System.Collections.Generic;
using Evmefen.Framework.Platform;
using Evmefen.Shared.PublishSubscribe;

namespace Evmefen.Prilaza.Application
{
	public class AufwertenWorkflow : ControllerWorkflow<AufwertenController>, IListenerEventPayload<AufwertenPayloadEvents>, IPresentationActivatable
	{
		private long gebaeudeInstanceId;
		
		public void Init(long gebaeudeInstanceId)
		{
			this.gebaeudeInstanceId = gebaeudeInstanceId;
			
			base.Init();
		}

		public bool IsHandled(AufwertenPayloadEvents eventPayload)
		{
			switch (eventPayload.Ev)
			{
				case AufwertenEvents.Aufwerten:
					// Read before the upgrade so the completion event carries the building's state
					// from before it was upgraded.
					var oldAufwertenModel = GetAufwertenModel();
					IoC.Get<IGebaeudeRepository>().GebaeudeAufwerten(gebaeudeInstanceId, result =>
						                    {
							                    // On failure nothing is tracked and the screen stays
							                    // open.
							                    if (!result)
							                    {
								                    return;
							                    }
											
							                    IList<ZwischenItem> zwischenItems = IoC.Get<IDataPackageRepository>().GetAllZwischenItems();
							                    var properties = new BuildingUpgradeTrackingProperties(eventPayload.PreviousAufwertenModel, zwischenItems).Init();
							                    IoC.Get<IPublishSubscribe>().Publish((ITrackingEvent)(new AmplitudeEvent(TrackingEvents.BuildingUpgrade, properties)));

							                    // Completion is announced only when the screen
							                    // exits, which the next line triggers.
							                    RegisterOnExit(() => { IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.AufwertenCompleted, eventPayload.ItemId, oldAufwertenModel)); });
							                    this.Exit();
						                    });
					// Returns true right away; the upgrade result arrives later in the callback.
					return true;

				case AufwertenEvents.BuyZwischenItem:
					var itemToBuy = IoC.Get<IDataPackageRepository>().GetZwischenItem(eventPayload.ItemId);
					// When the item can't be bought, the player is sent to the coin shop instead,
					// and the busy notifier is held on this workflow until the payment manager has
					// initialized.
					if (!IoC.Get<IIngameShopRepository>().CanBuyZwischenItem(itemToBuy))
					{
						IoC.Get<IBusyNotifier>().SetToBusy(this);
						IoC.Get<IInAppPaymentManager>().Initialize(() =>
							{
								new IngameShopWorkflow().Init(IngameShopStartPosition.Coins);
								IoC.Get<IBusyNotifier>().SetToDone(this);
							});
						return true;
					}

					IoC.Get<IIngameShopRepository>().BuyZwischenItem(eventPayload.ItemId, result =>
					{
						if(!result)
						{
							return;
						}
						// After a successful purchase, the costs panel and upgrade button are
						// refreshed from a freshly read model.
						Controller.UpdateCostsPanelAndAufwertenButton(GetAufwertenModel());
					});

					return true;

				case AufwertenEvents.ShowItemDetails:
					var trainingsItem = IoC.Get<ITrainingsRepository>().GetItem(eventPayload.ItemId);
					new ItemDetailsWorkflow(trainingsItem, false, gebaeudeInstanceId).Init();
					return true;

				case AufwertenEvents.ShowFlyOutText:
					Controller.ShowFlyOutText();
					return true;

				default:
					// Events not listed here are reported as not handled.
					return false;
			}
		}

		protected override ScreenTyp GetScreenTyp()
		{
			return ScreenTyp.Aufwerten;
		}

		protected override void ControllerLoaded(System.Action isFinishedCallback)
		{
            Controller.Init(GetAufwertenModel());
			
			// Every exit of this screen, including the one after a completed upgrade, notifies
			// that it is closing.
			RegisterOnExit(() =>
				{
					IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.AufwertenClosing));
				});

			base.ControllerLoaded(isFinishedCallback);

		}

		private AufwertenModel GetAufwertenModel()
		{
			return IoC.Get<IGebaeudeRepository>().GetAufwertenModel(gebaeudeInstanceId);
		}
	}
}

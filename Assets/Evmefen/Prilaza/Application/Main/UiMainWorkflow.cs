/*
 * Binds the main-screen UI controller to the game's repositories and publish/subscribe events, and
 * routes main-menu button events to other workflows. Init must run first: it fetches the
 * controller, seeds the badges, level and fame, and registers one handler per event type under
 * this class's type name. Exit removes those same registrations and then exits the controller.
 * IsHandled turns each MainEvents value into a workflow start or a controller change. Most
 * handlers ignore the payload beyond its event kind and re-read current values from repositories
 * fetched through IoC.
 */
using System;
using Evmefen.Prilaza.Application.LigaSystem;
using Evmefen.Prilaza.Application.Weltpokal;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Domain.Repositories.Contracts.Clubname;
using Evmefen.Prilaza.Domain.Repositories.Features;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Presentation.Features;
using Evmefen.Prilaza.Presentation.Features.IngameShop;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Features.Main.Ui;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application.Main
{
	public class UiMainWorkflow
	{
		/// <summary>
		/// Opened by the feedback button through IApp.OpenUrl.
		/// </summary>
		private const string ContactUrl = "https://helpdesk.example/a/football-empire/?contact=1";

		public UiMainController Controller;

		/// <summary>
		/// Every other member uses Controller, so nothing else may be called before this assigns
		/// it.
		/// </summary>
		public void Init(GameObject mainController, MainUiModel mainUiModel)
		{
			Controller = mainController.GetComponent<UiMainController>();
			this.Controller.Init(mainUiModel);
			Controller.SetShopBadgeValue(IoC.Get<IIngameShopRepository>().GetAmountNewBadges());
			Controller.SetBuildingsBadgeValue(IoC.Get<IBuildMenuRepository>().GetAmountOfBuildMenuBadges());
			Controller.SetTeamUiBadgeValue(IoC.Get<IFussballspielerRepository>().GetAmountOfAufwertbarSpieler());
			IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
			// The subscriber key is the runtime type name, and Exit unsubscribes with the same
			// key, so the two sets of calls must stay matched type for type.
			publishSubscribe.Subscribe<ResourcesRepositoryEvents>(((object)this).GetType().Name, ResourcesRepositoryEvent);
			publishSubscribe.Subscribe<ClubnameRepositoryEvents>(((object)this).GetType().Name, ClubnameRepositoryEvent);
			publishSubscribe.Subscribe<LigaRepositoryEvents>(((object)this).GetType().Name, HandleLigaUpdate);
			publishSubscribe.Subscribe<WeltpokalEvents>(((object)this).GetType().Name, HandleWeltpokalUpdate);
			publishSubscribe.Subscribe<GebaeudeRepositoryEventsPayload>(((object)this).GetType().Name, HandleGebaeeudeRepositoryEventsPayload);
			publishSubscribe.Subscribe<SpecialOfferRepositoryEventData>(((object)this).GetType().Name, delegate(SpecialOfferRepositoryEventData data)
			{
				SpecialOfferRepositoryEvents(data);
			});
			// Runs after the subscriptions, so the club level and fame bar start from the
			// repositories' current values.
			UpdateClublevel();
			SetFame();
		}

		public void Exit()
		{
			IPublishSubscribe publishSubscribe = IoC.Get<IPublishSubscribe>();
			publishSubscribe.Unsubscribe<ResourcesRepositoryEvents>(((object)this).GetType().Name);
			publishSubscribe.Unsubscribe<ClubnameRepositoryEvents>(((object)this).GetType().Name);
			publishSubscribe.Unsubscribe<LigaRepositoryEvents>(((object)this).GetType().Name);
			publishSubscribe.Unsubscribe<WeltpokalEvents>(((object)this).GetType().Name);
			publishSubscribe.Unsubscribe<GebaeudeRepositoryEventsPayload>(((object)this).GetType().Name);
			publishSubscribe.Unsubscribe<SpecialOfferRepositoryEventData>(((object)this).GetType().Name);
			Controller.Exit();
		}

		/// <summary>
		/// Returns true for events it consumes; feedback, Liga reward and special offer still act
		/// but fall through to return false, as does any event not listed, which gets no action at
		/// all.
		/// </summary>
		public bool IsHandled(MainEvents eventPayload)
		{
			switch (eventPayload)
			{
			case MainEvents.ShopButtonInteracted:
				OpenShop(IngameShopStartPosition.Top);
				return true;
			case MainEvents.ShopAtCoinsButtonInteracted:
				OpenShop(IngameShopStartPosition.Coins);
				return true;
			case MainEvents.ShopAtCashButtonInteracted:
				OpenShop(IngameShopStartPosition.Cash);
				return true;
			case MainEvents.SettingsButtonInteracted:
				new SettingsWorkflow().Init();
				return true;
			case MainEvents.BuildButtonInteracted:
				Controller.HideBottomButtons();
				IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.ShowBuildMenu));
				return true;
			case MainEvents.WeltpokalButtonInteracted:
				// The Weltpokal workflow opens only once the building is renovated, yet the event
				// is reported as handled either way.
				if (IoC.Get<IWeltpokalUserRepository>().GetUserWrapper().StufeWrapper.IsFefaGebauedeRenoviert)
				{
					new WeltpokalWorkflow(0).Init();
				}
				return true;
			case MainEvents.LigaButtonInteracted:
				new LigaWorkflow().Init();
				return true;
			// Undoes BuildButtonInteracted: the controller and bottom buttons reappear, the
			// building badge is re-read, and then the build menu is hidden and build mode is
			// turned off.
			case MainEvents.ReturnFromBuildMenu:
				Controller.Show();
				Controller.ShowBottomButtons();
				Controller.SetBuildingsBadgeValue(IoC.Get<IBuildMenuRepository>().GetAmountOfBuildMenuBadges());
				IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.HideBuildMenu));
				IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.DisableBauModus));
				return true;
			case MainEvents.HideMainMenu:
				Controller.Hide();
				return true;
			case MainEvents.FeedbackButtonInteracted:
				IoC.Get<IApp>().OpenUrl(ContactUrl);
				break;
			case MainEvents.LigaGetReward:
				new LigaBelohnungWorkflow().Init();
				break;
			case MainEvents.SpecialOfferButtonInteracted:
				OpenSpecialOffer();
				break;
			}
			return false;
		}

		public void UpdateClublevel()
		{
			// Passes both the club level and the main UI repository's data, so the controller gets
			// both together on every level change.
			Controller.ClublevelChanged(IoC.Get<IClublevelRepository>().Get(), IoC.Get<IMainUIRepository>().Get());
		}

		public void UpdateFame()
		{
			// Unlike SetFame, this sends only the current relative fame and not the threshold of
			// the next level.
			Controller.UpdateFame(IoC.Get<IClublevelRepository>().GetCurrentRelativeFame());
		}

		public void UpdateLigaButton()
		{
			Controller.LigaButton.Init(IoC.Get<ILigaRepository>().GetLigaWrapper(), IoC.Get<ILigaBelohnungRepository>().HasBelohnung());
		}

		/// <summary>
		/// Refreshes only the shop and team badges; the building badge is refreshed in Init and on
		/// ReturnFromBuildMenu.
		/// </summary>
		public void UpdateBadges()
		{
			Controller.SetShopBadgeValue(IoC.Get<IIngameShopRepository>().GetAmountNewBadges());
			Controller.SetTeamUiBadgeValue(IoC.Get<IFussballspielerRepository>().GetAmountOfAufwertbarSpieler());
		}

		/// <summary>
		/// Liga repository events are received but change nothing here; the Liga button is
		/// refreshed only through UpdateLigaButton.
		/// </summary>
		private void HandleLigaUpdate(LigaRepositoryEvents ev)
		{
		}

		private void HandleWeltpokalUpdate(WeltpokalEvents ev)
		{
			// Other Weltpokal events are ignored.
			if (ev == WeltpokalEvents.UpdateWeltpokalButton)
			{
				Controller.UpdateWeltpokalButton(IoC.Get<IWeltpokalUserRepository>().GetUserWrapper());
			}
		}

		private void SetFame()
		{
			Controller.SetFame(IoC.Get<IClublevelRepository>().GetCurrentRelativeFame(), IoC.Get<IClublevelRepository>().GetNextClublevelRelativeFame());
		}

		/// <summary>
		/// The shop is opened first, and the payment manager is initialized afterwards; only when
		/// its callback runs does the shop get InAppPaymentInitialized, so the shop is shown before
		/// payments are ready.
		/// </summary>
		private void OpenShop(IngameShopStartPosition position)
		{
			new IngameShopWorkflow().Init(position);
			IoC.Get<IInAppPaymentManager>().Initialize(delegate
			{
				IoC.Get<IEventSystem>().Notify(new IngameShopPayload(IngameShopEvents.InAppPaymentInitialized));
			});
		}

		private void OpenSpecialOffer()
		{
			new SpecialOfferWorkflow().Init();
		}

		/// <summary>
		/// CashChanged reads the Euro balance and CoinsChanged the PrilazaCoins balance from the
		/// repository; any other resource event returns without touching the controller.
		/// </summary>
		private void ResourcesRepositoryEvent(ResourcesRepositoryEvents ev)
		{
			if (ev != ResourcesRepositoryEvents.CashChanged)
			{
				if (ev != ResourcesRepositoryEvents.CoinsChanged)
				{
					return;
				}
				Controller.CoinsChanged(IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
			}
			else
			{
				Controller.CashChanged(IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
			}
		}

		private void ClubnameRepositoryEvent(ClubnameRepositoryEvents ev)
		{
			// Only a name change updates the controller, using the name read back from the
			// repository.
			if (ev != ClubnameRepositoryEvents.ClubnameChanged)
			{
				return;
			}
			Controller.ClubnameChanged(IoC.Get<IClubnameRepository>().Get());
		}

		private void HandleGebaeeudeRepositoryEventsPayload(GebaeudeRepositoryEventsPayload gebaeudeRepositoryEventsPayload)
		{
			GebaeudeRepositoryEvents gebaeudeRepositoryEvents = gebaeudeRepositoryEventsPayload.Event;
			// Only GebaeudeAbgeholt refreshes the Weltpokal button, from the same user wrapper the
			// UpdateWeltpokalButton event uses.
			if (gebaeudeRepositoryEvents != GebaeudeRepositoryEvents.GebaeudeAbgeholt)
			{
				return;
			}
			Controller.UpdateWeltpokalButton(IoC.Get<IWeltpokalUserRepository>().GetUserWrapper());
		}

		/// <summary>
		/// Unlike the other handlers, this uses the wrapper carried in the event instead of reading
		/// a repository; a new offer and an expired offer both pass it to the button, and other
		/// event types are ignored.
		/// </summary>
		private void SpecialOfferRepositoryEvents(SpecialOfferRepositoryEventData ev)
		{
			switch (ev.EventType)
			{
			case Domain.Repositories.Features.SpecialOfferRepositoryEvents.NewOffer:
				Controller.UpdateSpecialOfferButton(ev.Wrapper);
				break;
			case Domain.Repositories.Features.SpecialOfferRepositoryEvents.OfferExpired:
				Controller.UpdateSpecialOfferButton(ev.Wrapper);
				break;
			}
		}
	}
}

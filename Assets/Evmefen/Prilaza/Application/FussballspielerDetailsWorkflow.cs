/*
 * Drives a player detail tab. It loads the candidate list, keeps one selected candidate, and
 * routes UI events to browsing, strength upgrades, skill upgrades and a birthday tooltip. When
 * euros run short for an upgrade, a gold-to-cash conversion popup opens with a callback that
 * resumes the same upgrade once conversion completes. The local list and the selected candidate
 * are the shared state: each upgrade or published update replaces the matching list entry and
 * refreshes the controller view. Publish-subscribe registrations are keyed by the class name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails;
using Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg;
using Evmefen.Prilaza.Presentation.Features.GoldCashConversionPopup;
using Evmefen.Prilaza.Presentation.Features.Fusssballspieler;
using Evmefen.Framework.Application;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Application
{
	public class FussballspielerDetailsWorkflow : TabWorkflowOld<FussballspielerDetailsController>, IListenerEventPayload<FussballspielerDetailsEventPayload>, IListenerEventPayload<FussballspielerDetailsEvent>, IListenerEventPayload<FussballspielerAufstiegEvents>, IPresentationActivatable
	{
		/// <summary>
		/// Holds candidates with a non-empty entity id, in repository order. Browsing wraps around
		/// this list, and upgraded candidates replace their entries in place so the order is kept.
		/// </summary>
		private readonly IList<FussballspielerCandidate> fussballspieler;

		/// <summary>
		/// The candidate currently shown. It is replaced with a fresh instance, not changed in
		/// place, whenever newer data arrives.
		/// </summary>
		private FussballspielerCandidate selectedFussballspielerCandidate;

		private bool hasAufstiegAnimationPlayed;

		public FussballspielerDetailsWorkflow(Guid selectedFussballspieler)
		{
			// Entries whose entity id is Guid.Empty are filtered out, so they can never be
			// selected or browsed to.
			fussballspieler = IoC.Get<IFussballspielerRepository>().GetAllCandidates().Where(x => x.Entity.Id != Guid.Empty).ToList();
			// First throws InvalidOperationException when the requested id is not among the
			// filtered candidates, so construction fails for an unknown or empty id.
			selectedFussballspielerCandidate = fussballspieler.First(x => x.Entity.Id == selectedFussballspieler);
			// Payloads published under this type, including the one
			// FussballspielerFaehigkeitAufwerten publishes itself, arrive at
			// FussballspielerUpdated.
			IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerDetailsEventPayload>(GetType().Name, FussballspielerUpdated);
		}

		/// <summary>
		/// Returns true for every event value, including values that no case matches.
		/// </summary>
		public bool IsHandled(FussballspielerDetailsEvent eventPayload)
		{
			switch (eventPayload)
			{
			case FussballspielerDetailsEvent.FussballspielerAufwerten:
				// With enough cash, the animation workflow starts directly. The strength increase
				// itself is applied later, when its Close event reaches the
				// FussballspielerAufstiegEvents handler.
				if (IoC.Get<IFussballspielerRepository>().HasEnoughCashForAufwertung(selectedFussballspielerCandidate.Entity))
				{
					new FussballspielerAufstiegWorkflow(selectedFussballspielerCandidate).Init();
				}
				else
				{
					// Otherwise the cost goes to the popup as a euro resource. The candidate
					// travels along as the callback parameter, so
					// OnGoldCaseFussballspielerAufwertenComplete can start the same upgrade
					// workflow after conversion.
					int costForAufwertung = IoC.Get<IFussballspielerRepository>().GetCostForAufwertung(selectedFussballspielerCandidate.Entity);
					GoldCashConversionCallbackHelper<FussballspielerCandidate> goldCashConversionCallbackHelper = new GoldCashConversionCallbackHelper<FussballspielerCandidate>();
					goldCashConversionCallbackHelper.CallbackParams = selectedFussballspielerCandidate;
					goldCashConversionCallbackHelper.OnGoldCashComplete = OnGoldCaseFussballspielerAufwertenComplete;
					GoldCashConversionCallbackHelper<FussballspielerCandidate> goldCashConversionCallbackHelper2 = goldCashConversionCallbackHelper;
					new GoldCashConversionPopupWorkflow(new Resource(ResourceType.Euro, costForAufwertung), goldCashConversionCallbackHelper2).Init();
				}
				break;
			case FussballspielerDetailsEvent.PreviousFussballspieler:
			{
				// Takes the selected index minus one; at index 0 this gives -1 and wraps to the
				// last entry. For example, with 5 candidates, previous from index 0 is index 4.
				int num3 = fussballspieler.ToList().FindIndex((FussballspielerCandidate x) => x.Entity.Id == selectedFussballspielerCandidate.Entity.Id) - 1;
				if (num3 < 0)
				{
					num3 = fussballspieler.Count - 1;
				}
				selectedFussballspielerCandidate = fussballspieler[num3];
				Controller.UpdateView(selectedFussballspielerCandidate, GetAufstiegsCosts());
				break;
			}
			case FussballspielerDetailsEvent.NextFussballspieler:
			{
				int num2 = fussballspieler.ToList().FindIndex((FussballspielerCandidate x) => x.Entity.Id == selectedFussballspielerCandidate.Entity.Id) + 1;
				// From the last index, for example 4 of 5, the next value 5 exceeds Count - 1 and
				// wraps to 0.
				if (num2 > fussballspieler.Count - 1)
				{
					num2 = 0;
				}
				selectedFussballspielerCandidate = fussballspieler[num2];
				Controller.UpdateView(selectedFussballspielerCandidate, GetAufstiegsCosts());
				break;
			}
			case FussballspielerDetailsEvent.ShowGeburtstagToolTip:
			{
				IFussballspielerRepository fussballspielerRepository = IoC.Get<IFussballspielerRepository>();
				// Reloads the selected candidate from the repository by id before opening the
				// tooltip; the local list entry is not replaced here.
				selectedFussballspielerCandidate = fussballspielerRepository.GetCandidate(selectedFussballspielerCandidate.Id);
				Controller.UpdateAndOpenGeburtstagToolTip(selectedFussballspielerCandidate);
				break;
			}
			}
			return true;
		}

		/// <summary>
		/// A payload without a skill slot wrapper is treated as handled and does nothing. Event
		/// values other than the two cases return false.
		/// </summary>
		public bool IsHandled(FussballspielerDetailsEventPayload eventPayload)
		{
			if (eventPayload.FaehigkeitsslotWrapperPayload == null)
			{
				return true;
			}
			switch (eventPayload.Event)
			{
			case FussballspielerDetailsEvent.ShowFaehigkeitDetail:
				Controller.FussballspielerDetailsTabFaehigkeiten.ShowDetails(eventPayload.FaehigkeitsslotWrapperPayload, IoC.Get<IClublevelRepository>().Get(), IoC.Get<IFussballspielerRepository>().CanFaehigkeitAufwerten(eventPayload.FaehigkeitsslotWrapperPayload.Entity, false));
				return true;
			case FussballspielerDetailsEvent.FaehigkeitAufwerten:
			{
				// The cost is computed from the selected candidate and the payload's slot, then
				// checked against the euro balance.
				int faehigkeitAufstiegsCosts = GetFaehigkeitAufstiegsCosts(selectedFussballspielerCandidate, eventPayload.FaehigkeitsslotWrapperPayload);
				if (IoC.Get<IResourcesRepository>().HasEnough(ResourceType.Euro, faehigkeitAufstiegsCosts))
				{
					FussballspielerFaehigkeitAufwerten(eventPayload);
				}
				else
				{
					// When euros are short, the whole payload is kept as the callback parameter,
					// so FussballspielerFaehigkeitAufwerten runs with the same slot after
					// conversion.
					GoldCashConversionCallbackHelper<FussballspielerDetailsEventPayload> goldCashConversionCallbackHelper = new GoldCashConversionCallbackHelper<FussballspielerDetailsEventPayload>();
					goldCashConversionCallbackHelper.CallbackParams = eventPayload;
					goldCashConversionCallbackHelper.OnGoldCashComplete = FussballspielerFaehigkeitAufwerten;
					GoldCashConversionCallbackHelper<FussballspielerDetailsEventPayload> goldCashConversionCallbackHelper2 = goldCashConversionCallbackHelper;
					new GoldCashConversionPopupWorkflow(new Resource(ResourceType.Euro, faehigkeitAufstiegsCosts), goldCashConversionCallbackHelper2).Init();
				}
				return true;
			}
			}
			return false;
		}

		public bool IsHandled(FussballspielerAufstiegEvents eventPayload)
		{
			// Only Close applies the strength upgrade in the repository. The returned candidate
			// replaces its list entry and is passed to the view.
			if (eventPayload == FussballspielerAufstiegEvents.Close)
			{
				FussballspielerCandidate aufgewerteterCandidate = IoC.Get<IFussballspielerRepository>().StaerkeAufwerten(selectedFussballspielerCandidate);
				UpdateFussballspielerList(aufgewerteterCandidate);
				Controller.UpdateSpielerstarkeAufwerten(aufgewerteterCandidate, GetAufstiegsCosts());
			}
			return true;
		}

		public override void Lock()
		{
			// Controller is null when locking happens before the controller has loaded, so the
			// tooltip is only closed when it exists.
			if (Controller != null)
			{
				Controller.CloseGeburtstagToolTip();
			}
			base.Lock();
		}

		public override void Exit()
		{
			base.Exit();
			IoC.Get<IPublishSubscribe>().Unsubscribe<GoldCashConversionEventPayload>(GetType().Name);
			IoC.Get<IPublishSubscribe>().Unsubscribe<FussballspielerDetailsEventPayload>(GetType().Name);
		}

		protected override void ControllerLoaded(Action isFinishedCallback)
		{
			// The controller receives the whole list, the selection and the next strength step's
			// cost. Removal notifications are subscribed only after the base class has been told
			// loading finished.
			Controller.Init(fussballspieler, selectedFussballspielerCandidate, GetAufstiegsCosts());
			Debug.Log(Time.time + " / FussballspielerDetailWorkflow initialized with Fussballspieler: " + selectedFussballspielerCandidate.Entity.Id);
			base.ControllerLoaded(isFinishedCallback);
			IoC.Get<IPublishSubscribe>().Subscribe<FussballspielerRemovedEventData>(GetType().Name, FussballspielerRemoved);
		}

		protected override ScreenTyp GetScreenTyp()
		{
			return ScreenTyp.SpielerDetails;
		}

		private void UpdateFussballspielerList(FussballspielerCandidate newCandidate)
		{
			// Swaps the new instance into the position of the entry with the same entity id, which
			// keeps the browsing order intact.
			int num = fussballspieler.IndexOf(fussballspieler.First((FussballspielerCandidate x) => x.Entity.Id == newCandidate.Entity.Id));
			if (num != -1)
			{
				fussballspieler[num] = newCandidate;
			}
		}

		private int GetAufstiegsCosts()
		{
			// The cost is looked up by the selected entity's Talent and Spielerstaerke. A missing
			// data package entry yields 0.
			FussballspielerAufwertungEntry fussballspielerAufwertungEntry = IoC.Get<IDataPackageRepository>().GetFussballspielerAufwertungEntry(selectedFussballspielerCandidate.Entity.Talent, selectedFussballspielerCandidate.Entity.Spielerstaerke);
			if (fussballspielerAufwertungEntry == null)
			{
				return 0;
			}
			return fussballspielerAufwertungEntry.Aufsteigskosten;
		}

		private int GetFaehigkeitAufstiegsCosts(FussballspielerCandidate candidate, FaehigkeitsslotWrapper wrapper)
		{
			return candidate.GetFaehigkeitAufwertenCost(wrapper);
		}

		private void FussballspielerUpdated(FussballspielerDetailsEventPayload eventData)
		{
			FussballspielerCandidate candidatePayload = eventData.CandidatePayload;
			// Updates for any candidate other than the selected one are ignored.
			if (candidatePayload.Id == selectedFussballspielerCandidate.Id)
			{
				selectedFussballspielerCandidate = eventData.CandidatePayload;
				UpdateFussballspielerList(eventData.CandidatePayload);
				Controller.UpdateView(selectedFussballspielerCandidate, GetAufstiegsCosts());
			}
		}

		private void FussballspielerRemoved(FussballspielerRemovedEventData eventData)
		{
			// Exits this workflow only when the selected candidate is among the removed players;
			// removing other players leaves the view open.
			if (eventData.Event == FussballspielerEvents.FussballspielerRemoved)
			{
				FussballspielerCandidate candidate = selectedFussballspielerCandidate;
				if (eventData.RemovedPlayers.Exists((FussballspielerCandidate m) => m.Id == candidate.Id))
				{
					Exit();
				}
			}
		}

		private void OnGoldCaseFussballspielerAufwertenComplete(FussballspielerCandidate obj)
		{
			new FussballspielerAufstiegWorkflow(obj).Init();
		}

		private void FussballspielerFaehigkeitAufwerten(FussballspielerDetailsEventPayload eventPayload)
		{
			// The view is told about the upgrade first, using the cached candidate. After the
			// repository call, the candidate is fetched again so the list entry and the published
			// payload carry the post-upgrade state.
			Controller.UpdateSpielerfaehigkeitAufwerten(selectedFussballspielerCandidate, GetAufstiegsCosts());
			IFussballspielerRepository fussballspielerRepository = IoC.Get<IFussballspielerRepository>();
			fussballspielerRepository.FaehigkeitAufwerten(selectedFussballspielerCandidate.Entity, eventPayload.FaehigkeitsslotWrapperPayload);
			FussballspielerCandidate fussballspielerCandidate = fussballspielerRepository.GetAllCandidates().First(x => x.Entity.Id == selectedFussballspielerCandidate.Entity.Id);
			UpdateFussballspielerList(fussballspielerCandidate);
			// This payload comes back through FussballspielerUpdated, which sets the selection to
			// the fresh candidate and refreshes the view.
			IoC.Get<IPublishSubscribe>().Publish(new FussballspielerDetailsEventPayload(FussballspielerDetailsEvent.UpdateFussballspieler, fussballspielerCandidate));
		}
	}
}

/*
 * Keeps the list of special offers received from the backend, treating the first one as the
 * current offer. A countdown runs until that offer ends. Requests go through the command pipeline,
 * and their callbacks update the cache. The repository publishes NewOffer or OfferExpired events.
 * After each purchase or expiry, TimerFinished drops expired offers and restarts the countdown for
 * the next one. Purchases merge the offer's cash and coins into its lootbox content and process
 * that content. The offer is removed, and the offer's player is added before the caller's callback
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Evmefen.Prilaza.Domain.Repositories.Contracts;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Network.Commands;
using Evmefen.Prilaza.Platform.Logging.TrackingProperties;
using Evmefen.Framework.Commands;
using Evmefen.Framework.Platform;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared;
using Evmefen.Shared.Command;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.UIEntities;
using UnityEngine;

namespace Evmefen.Prilaza.Domain.Repositories.Features {
    public class SpecialOfferRepository : ISpecialOfferRepository {
	    /// <summary>
	    /// Static, so every instance, including the editor subclass, shares one offer list.
	    /// </summary>
	    protected static readonly Cache<SpecialOffersState> Cache = new Cache<SpecialOffersState>();

	    private ICountdownCallback angebotTimer;
	    /// <summary>
	    /// Per instance, unlike the cache: ids of offers already handed out by GetOffer.
	    /// </summary>
	    protected List<int> unlockedOffers = new List<int>();
		
		
		public void SetCache(SpecialOffersState specialOffersState) {
			var now = IoC.Get<IBackendDeltaTimeRepository>();
			
			foreach (SpecialOffer offer in specialOffersState.SpecialOffers) {
				// End times are passed through the backend delta-time repository before any
				// comparison or countdown uses them.
				offer.ValidUnil = now.Normalize(offer.ValidUnil);
			}

			Cache.Data = specialOffersState;

			StartAngebotTimer();
		}
		
		public SpecialOfferWrapper GetCurrentWrapper() {
			var hasData = Cache.Data != null && Cache.Data.SpecialOffers.Count > 0;
			// The first list entry is the current offer; null when nothing is cached.
			return !hasData ? null : new SpecialOfferWrapper(Cache.Data.SpecialOffers.First());
		}

	    public SpecialOfferWrapper GetCurrentOffer() {
			return GetCurrentWrapper();
		}

		public void GetOffer(int clubLevel, Action<SpecialOfferWrapper> offerCallback) {
			if (offerCallback == null) return;

			IoC.Get<ICommandPipeline>().Add(
				new GetSpecialOffersStateCommand(offer => {
					// Reads Cache.Data directly, so SetCache must have run before a response
					// arrives. An unchanged list yields null.
					if (!HasNewSpecialOffers(offer)) {
						offerCallback(null);
						return;
					}

					OnSpecialOfferReceived(offer);
					TriggerEvent(SpecialOfferRepositoryEvents.NewOffer);

					SpecialOfferWrapper offerWrapper = GetCurrentWrapper();
					
					// Each offer id is returned once; later calls for the same offer get null even
					// though NewOffer was published.
					if (!IsCurrentOfferUnlocked()) {
						TrackUnlockedOffer();
					} else {
						offerWrapper = null;
					}
					
					offerCallback(offerWrapper);
				})
			);
		}

		public void PurchaseSpecialOffer(Action<SpecialOffersPurchaseWrapper> callback) {
			IoC.Get<ICommandPipeline>().Add(
				new GetSpecialOffersStateCommand(specialOfferState => {
					// Consumes whatever the backend reports as the last purchase.
					ConsumeSpecialOffer(specialOfferState.LastPurchase, callback);
				})
			);
		}
		
		public void PurchaseSpecialOffer(string storeId, Action<SpecialOffersPurchaseWrapper> callback) {
			IoC.Get<ICommandPipeline>().Add(
				new GetLastSpecialOfferPurchaseCommand(specialOfferPurchase => {
					ConsumeSpecialOffer(specialOfferPurchase, callback);
				})
			);
		}

		protected void StartAngebotTimer() {
            var cw = GetCurrentWrapper();
            if (cw == null) return;

            // Offers already past their end time get no timer; only TimerFinished's removal
            // handles them.
            if (cw.TimeRemaining <= TimeSpan.Zero) {
                return;
            }

			TimeSpan remainingTime = cw.TimeRemaining;
            UnityEngine.Debug.Log("Specialoffer: START TIMER with remainingTime: " + remainingTime);
			
			// One countdown object is reused and cancelled before each start, so only a single
			// timer is pending at any time.
			angebotTimer = angebotTimer ?? IoC.Get<ICountdownCallback>();
			angebotTimer.Cancel();
			angebotTimer.Start(remainingTime.TotalSeconds, OnAngebotTimerFinished);
		}

		protected void TimerFinished() {
			if (angebotTimer != null) {
				angebotTimer.Cancel();
			}

		    // Runs the helper over the list before filtering by end time.
		    SpecialOfferHelper.ApplyDurationOnSpecialOffer(Cache.Data.SpecialOffers);

			var currentTime = IoC.Get<ITime>().GetNow();
			// Removes every offer whose end time is at or before now, not just the current one.
			Cache.Data.SpecialOffers.RemoveAll(s => {
				var now = currentTime;
				var timeExpired = s.ValidUnil <= now;
				return timeExpired;
			});
			
			TriggerEvent(SpecialOfferRepositoryEvents.OfferExpired);
			// The restart targets the new first offer, chaining countdowns through the list.
			StartAngebotTimer();
		}

	    protected virtual void ConsumeSpecialOffer(SpecialOfferPurchase purchase, Action<SpecialOffersPurchaseWrapper> callback) {
		    // determine lootboxRef
		    string lootboxRef = purchase.LootboxRef;
		    LootboxContent lootboxContent = purchase.LootboxContent;
        
		    var lootboxContentBuilder = new LootboxContentBuilder();
		    // The lootbox definition is resolved by the purchase's reference, paired with the
		    // received content, and wrapped for the caller.
		    lootboxContentBuilder.Lootbox = IoC.Get<IDataPackageRepository>().GetLootboxByRef(lootboxRef);

            lootboxContentBuilder.LootboxContent = lootboxContent;
		    
		    var lootboxWrapper = LootboxContentWrapper.CreateInstance(lootboxContentBuilder);

		    // store tracking properties
		    LootboxTrackingProperties.Lootbox = lootboxContentBuilder.Lootbox;
		    
		    // TimerFinished and the caller's callback run only once the player repository reports
		    // the added player.
		    ConsumeSpecialOffer(purchase.CashAmount, purchase.CoinsAmount, purchase.Fussballspieler, purchase.LootboxContent, purchase.Id, (candidate) => {
			    var offer = new SpecialOffersPurchaseWrapper(purchase, candidate, lootboxWrapper);
			    TimerFinished();
			    callback?.Invoke(offer);
		    });
	    }

	    private void OnAngebotTimerFinished() {
			var currentOffer = GetCurrentWrapper();

			var commandPipeline = IoC.Get<ICommandPipeline>();
			string storeId = currentOffer.Entity.StoreId;
		    // The backend is told about the expiry, and a failed reply only raises an HTTP error
		    // event.
		    commandPipeline.Add(new OnSpecialOfferExpiredCommand(storeId, (success) => {
			    if (!success) {
				    IoC.Get<IEventSystem>().Notify(CommunicationErrorEvent.HttpError);
				}
			}));
		    // The local list is updated right away, without waiting for the backend reply.
		    SpecialOfferHelper.ExpireSpecialOffer(Cache.Data.SpecialOffers, currentOffer.Entity.StoreId);
			TimerFinished();
		}

		private void TriggerEvent(SpecialOfferRepositoryEvents eve) {
			var publish = IoC.Get<IPublishSubscribe>();
			// The wrapper is read after the change, so after an expiry it is the next offer or
			// null.
			publish.Publish(new SpecialOfferRepositoryEventData {
				EventType = eve,
				Wrapper = GetCurrentWrapper()
			});
		}

		private bool HasOffer(int clubLevel) {
            // True if any cached offer activates at or below the given club level.
            return Cache.Data.SpecialOffers.Exists(m => m.ClublevelActivation <= clubLevel);
		}

		private bool IsCurrentOfferUnlocked() {
			SpecialOfferWrapper specialOffer = GetCurrentWrapper();
			if (specialOffer == null) {
				return false;
			}

			// Uses the current offer's id against ids already handed out.
			return unlockedOffers.Contains(specialOffer.Entity.Id);
		}

		private bool IsCurrentOfferValid() {
			SpecialOfferWrapper specialOffer = GetCurrentWrapper();
			if (specialOffer == null) {
				return false;
			}

			// Valid only while time remains; exactly zero counts as expired.
			return specialOffer.TimeRemaining.TotalMilliseconds > 0;
		}

		private void OnSpecialOfferReceived(SpecialOffersState offer) {
			// An empty response leaves the old cache and timer untouched.
			if (offer.SpecialOffers.Count == 0) return;

			SetCache(offer);
		}

		private bool HasNewSpecialOffers(SpecialOffersState offer) {
			// A different count means new offers; otherwise entries are compared pairwise in
			// order.
			if (offer.SpecialOffers.Count != Cache.Data.SpecialOffers.Count) {
				return true;
			}

			for (int i = 0; i < offer.SpecialOffers.Count; i++) {
				if (offer.SpecialOffers[i] != Cache.Data.SpecialOffers[i]) {
					return true;
				}
			}
			
			return false;
		}

		private void ConsumeSpecialOffer(int cash, int coins, Shared.Entities.Fussballspieler fussballspieler, LootboxContent content, int id, Action<FussballspielerCandidate> candidatecallback) {
			// Example: content Euro 100 plus cash 50 gives 150; with no Euro entry, it is set to
			// 50. Coins follow the same rule.
			if (content.Currencies.ContainsKey(ResourceType.Euro)) {
				content.Currencies[ResourceType.Euro] += cash;
			} else {
				content.Currencies[ResourceType.Euro] = cash;
			}
		    
			if (content.Currencies.ContainsKey(ResourceType.PrilazaCoins)) {
				content.Currencies[ResourceType.PrilazaCoins] += coins;
			} else {
				content.Currencies[ResourceType.PrilazaCoins] = coins;
			}
		    // Must be set before ProcessLootboxContent so the lootbox path skips currency
		    // tracking.
		    LootboxTrackingProperties.DontTrackCurrencies = true; // special offer has its own tracking, avoid dublicated tracking 

		    IoC.Get<ILootboxRepository>().ProcessLootboxContent(content);

		    // Removes by purchase id, so a purchase for an uncached offer removes nothing.
		    Cache.Data.SpecialOffers.RemoveAll(m => m.Id == id);

			// The candidate callback arrives from the player repository once the player has been
			// added.
			IoC.Get<IFussballspielerRepository>().AddFussballspieler(fussballspieler, candidatecallback);
		}
		
		private void TrackUnlockedOffer() {
			SpecialOfferWrapper offer = GetCurrentWrapper();
			if (offer == null) {
				return;
			}
			
			// Prevents duplicate ids, so each offer is recorded once.
			if (!unlockedOffers.Contains(offer.Entity.Id)) {
				unlockedOffers.Add(offer.Entity.Id);
			}
		}
    }
}

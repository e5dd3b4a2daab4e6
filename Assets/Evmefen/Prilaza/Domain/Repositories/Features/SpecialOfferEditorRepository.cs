/*
 * Editor variant of the special-offer repository. When no purchase record arrives, it drops the
 * current offer from the shared static cache and runs expiry handling. It grants no rewards in
 * that case.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Domain.Repositories.Features {
    public class SpecialOfferEditorRepository : SpecialOfferRepository {
        protected override void ConsumeSpecialOffer(SpecialOfferPurchase purchase, Action<SpecialOffersPurchaseWrapper> callback) {
            if (purchase != null) {
                base.ConsumeSpecialOffer(purchase, callback);
                return;
            }
            
            SpecialOfferWrapper currentOffer = GetCurrentWrapper();
            // Removes by the first offer's Id, the same offer GetCurrentWrapper exposes.
            Cache.Data.SpecialOffers.RemoveAll((obj) => {
                return (obj.Id == currentOffer.Entity.Id);
            });
            
            // Publishes OfferExpired and restarts the countdown for the next cached offer.
            TimerFinished();
	    }
    }
}

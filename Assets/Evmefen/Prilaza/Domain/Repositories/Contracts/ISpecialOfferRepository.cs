/*
 * Contract seeded from SpecialOffersState that returns the current SpecialOfferWrapper directly or
 * fetches one for a club level by callback. The two purchase overloads differ only by a storeId
 * string.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities.SpecialOffers;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ISpecialOfferRepository
    {
        void SetCache(SpecialOffersState specialOffersState);
        SpecialOfferWrapper GetCurrentWrapper();

        void GetOffer(int clubLevel, Action<SpecialOfferWrapper> offerCallback);

        void PurchaseSpecialOffer(Action<SpecialOffersPurchaseWrapper> callback);

        void PurchaseSpecialOffer(string storeId, Action<SpecialOffersPurchaseWrapper> callback);
        SpecialOfferWrapper GetCurrentOffer();
    }
}

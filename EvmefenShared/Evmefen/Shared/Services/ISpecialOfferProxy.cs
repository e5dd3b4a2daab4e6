/*
 * Reads the SpecialOffersState and the last SpecialOfferPurchase, and sends offer events keyed by
 * string identifiers. Each call is answered through a callback.
 */
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Rest;
using System;

namespace Evmefen.Shared.Services
{
    public interface ISpecialOfferProxy
    {
        void GetSpecialOffersState(Action<Response<SpecialOffersState>> callback);

        void GetLastSpecialOfferPurchase(Action<Response<SpecialOfferPurchase>> callback);

        /// <summary>
        /// It is keyed by a store id string, and its callback reports only a bool.
        /// </summary>
        void OnSpecialOfferExpired(string storeId, Action<Response<bool>> callback);

        void ConsumeSpecialOffer(string teamnameOrSupportId, Action<Response<bool>> callback);
    }
}

/*
 * Forwards special-offer requests to the /SpecialOffer/ routes through the inherited SendRequest,
 * with each path named after its method. The two Get methods send string.Empty.
 * OnSpecialOfferExpired and ConsumeSpecialOffer each send their one string argument, and only
 * those two expect a bool response.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities.SpecialOffers;


namespace Evmefen.Shared.Services 
{
    public class SpecialOfferProxy : BackendProxy, ISpecialOfferProxy
    {
        public void GetSpecialOffersState(Action<Response<SpecialOffersState>> callback)
        {
            SendRequest("/SpecialOffer/GetSpecialOffersState", string.Empty, callback);
        }

        public void GetLastSpecialOfferPurchase(Action<Response<SpecialOfferPurchase>> callback)
        {
            SendRequest("/SpecialOffer/GetLastSpecialOfferPurchase", string.Empty, callback);
        }

        public void OnSpecialOfferExpired(string storeId, Action<Response<bool>> callback)
        {
            SendRequest("/SpecialOffer/OnSpecialOfferExpired", storeId, callback);
        }

        public void ConsumeSpecialOffer(string teamnameOrSupportId, Action<Response<bool>> callback)
        {
            SendRequest("/SpecialOffer/ConsumeSpecialOffer", teamnameOrSupportId, callback);
        }
    }
}

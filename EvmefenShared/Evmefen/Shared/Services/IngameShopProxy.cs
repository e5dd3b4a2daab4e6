/*
 * Forwards shop requests to the backend: each method passes a path under /IngameShop/ named after
 * itself, its argument and the caller's callback to the inherited SendRequest. The CanBuy and Buy
 * methods for Kategorie and Container send identical payloads and differ only in route. Response
 * types vary among bool, LootboxContent and IngameShopContainerBuyResult.
 */
using System;
using Evmefen.Shared.Rest;
using Evmefen.Shared.Entities;
using Evmefen.Shared.RestEntity;
using Evmefen.Shared.UIEntities;


namespace Evmefen.Shared.Services 
{
    public class IngameShopProxy : BackendProxy, IIngameShopProxy
    {
        public void CanBuyKategorie(int kategorieId, Action<Response<bool>> callback)
        {
            SendRequest("/IngameShop/CanBuyKategorie", kategorieId, callback);
        }



        public void CanBuyContainer(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<bool>> callback)
        {
            SendRequest("/IngameShop/CanBuyContainer", containerFreischaltung, callback);
        }
		
        public void BuyKategorie(int kategorieId, Action<Response<bool>> callback)
        {
            SendRequest("/IngameShop/BuyKategorie", kategorieId, callback);
        }



        public void BuyContainer(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<bool>> callback)
        {
            SendRequest("/IngameShop/BuyContainer", containerFreischaltung, callback);
        }

        /// <summary>
        /// Sends the same payload as BuyContainer, but the response is typed as LootboxContent.
        /// </summary>
        public void BuyContainerLootbox(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<LootboxContent>> callback)
        {
            SendRequest("/IngameShop/BuyContainerLootbox", containerFreischaltung, callback);
        }

        /// <summary>
        /// Uses its own request type instead of IngameShopContainerFreischaltung.
        /// </summary>
        public void BuyContainerStore(IngameShopContainerBuyRequest buyRequest, Action<Response<IngameShopContainerBuyResult>> callback)
        {
            SendRequest("/IngameShop/BuyContainerStore", buyRequest, callback);
        }

        /// <summary>
        /// Takes no argument, so string.Empty is sent as the payload.
        /// </summary>
        public void Get(Action<Response<IngameShopFreischaltung>> callback)
        {
            SendRequest("/IngameShop/Get", string.Empty, callback);
        }

        public void BuyZwischenItem(long id, Action<Response<bool>> callback)
        {
            SendRequest("/IngameShop/BuyZwischenItem", id, callback);
        }
    }
}

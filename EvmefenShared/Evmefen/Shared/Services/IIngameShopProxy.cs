/*
 * Pairs CanBuy checks with Buy calls for categories, which take an int id, and for containers,
 * which take an IngameShopContainerFreischaltung. Every result comes back through a
 * Response-wrapped callback.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Rest;
using Evmefen.Shared.UIEntities;
using System;

namespace Evmefen.Shared.Services
{
    public interface IIngameShopProxy
    {
        void CanBuyKategorie(int kategorieId, Action<Response<bool>> callback);
        void CanBuyContainer(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<bool>> callback);
        void BuyKategorie(int kategorieId, Action<Response<bool>> callback);
        void BuyContainer(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<bool>> callback);
        /// <summary>
        /// It takes the same container argument as BuyContainer, but its callback receives a
        /// LootboxContent instead of a bool.
        /// </summary>
        void BuyContainerLootbox(IngameShopContainerFreischaltung containerFreischaltung, Action<Response<LootboxContent>> callback);
        /// <summary>
        /// It takes its own request type and yields an IngameShopContainerBuyResult instead of
        /// reusing the container argument.
        /// </summary>
        void BuyContainerStore(IngameShopContainerBuyRequest buyRequest, Action<Response<IngameShopContainerBuyResult>> callback);
        void Get(Action<Response<IngameShopFreischaltung>> callback);
        void BuyZwischenItem(long id, Action<Response<bool>> callback);
    }
}

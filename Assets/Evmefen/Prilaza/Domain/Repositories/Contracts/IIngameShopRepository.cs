/*
 * Contract for a catalogue of categories and containers. A cache is seeded from an
 * IngameShopFreischaltung and read back as wrapper lists. Entries are checked against time frames
 * and affordability, and are bought through callbacks that hand back a wrapper. It also tracks a
 * selected container and a badge count.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using System;
using System.Collections.Generic;
using Evmefen.Shared.Entities.Items;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface IIngameShopRepository
    {
        void SetCache(IngameShopFreischaltung freischaltung);
        IList<IngameShopKategorieWrapper> GetCategories();

        bool IsKategorieInTimeFrame(IngameShopKategorie ingameShopKategorie);

        bool IsContainerInTimeFrame(IngameShopContainer ingameShopContainer);

        TimeSpan GetRemainingOfferTime(IngameShopContainer ingameShopContainer);

        /// <summary>
        /// Each Buy member pairs with a Can member that returns a bool, and the bought wrapper
        /// reaches the callback rather than being returned.
        /// </summary>
        void BuyKategorie(IngameShopKategorieWrapper kategorie, Action<IngameShopKategorieWrapper> callback);

        bool CanBuyKategorie(IngameShopKategorieWrapper ingameShopKategorieWrapper);

        void BuyContainer(IngameShopContainerWrapper container, Action<IngameShopContainerWrapper> callback);

        bool CanBuyContainer(IngameShopContainerWrapper container);

        void UpdateHasEnoughMoney(IngameShopContainerWrapper container);

        void RaiseResources(IngameShopContainerWrapper container);

        int GetAmountNewBadges();

        IngameShopContainerWrapper GetLastSelectedContainer();
        
        void SetSelectedContainer(IngameShopContainerWrapper container);

        /// <summary>
        /// Takes only a long id, whereas CanBuyZwischenItem takes the ZwischenItem itself, so
        /// callers need both. Success arrives as a bool in the callback.
        /// </summary>
        void BuyZwischenItem(long id, Action<bool> callback);

        bool CanBuyZwischenItem(ZwischenItem item);
    }
}

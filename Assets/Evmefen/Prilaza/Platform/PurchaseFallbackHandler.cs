/*
 * Completes a purchase for a store id by checking which catalog lists it. The in-game shop
 * categories from the data package repository are checked first, then the special offer
 * configuration. The matching handler grants the content through the in-game shop or special offer
 * repository, and an id found in neither is only logged as an error.
 */
namespace Evmefen.Prilaza.Platform
{
    using System.Linq;
    using Domain.Repositories.Contracts;
    using Shared.InversionOfControl;
    using UnityEngine;

    public class PurchaseFallbackHandler : IPurchaseFallbackHandler
    {
        public void CompletePurchase(string storeId)
        {
            // Both lookups run up front, and if an id appears in both catalogs the in-game shop
            // branch wins because it is tested first.
            var isIngameShopProduct = IoC.Get<IDataPackageRepository>().GetAllIngameShopKategories().Any(m => m.Container.Any(n => n.StoreId == storeId));
            var isSpecialOfferProduct = IoC.Get<IDataPackageRepository>().GetSpecialOfferKonfiguration().SpecialOffers.Any(m => m.StoreId == storeId);
            if (isIngameShopProduct) {
                HandleIngameShopPurchase(storeId);
            } else if (isSpecialOfferProduct) {
                HandleSpecialOfferPurchase(storeId);
            } else {
                Debug.LogError("PurchaseFallbackHandler could not complete purchase for " + storeId);
            }
        }

        private void HandleIngameShopPurchase(string storeId)
        {
            var ingameShopRepository = IoC.Get<IIngameShopRepository>();
            var categories = ingameShopRepository.GetCategories();
            var resourceWrapper = categories.SelectMany(x => x.Containers).FirstOrDefault(y => y.Entity != null && y.Entity.StoreId == storeId);
            ingameShopRepository.RaiseResources(resourceWrapper);
        }

        private void HandleSpecialOfferPurchase(string storeId)
        {
            var specialOfferRepository = IoC.Get<ISpecialOfferRepository>();
            specialOfferRepository.PurchaseSpecialOffer(storeId, wrapper => { });
        }
    }
}

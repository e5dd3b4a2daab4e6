/*
 * Describes an attempted purchase from either the regular shop or a special offer. Each
 * constructor stores one wrapper and sets the purchase type, which CreateProperties later uses to
 * pick the wrapper to read; the other wrapper stays null. The store ID and the granted currency
 * are then logged in the same form as a completed purchase.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PurchaseTryEventTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// This decides which wrapper is read: only Shop reads the container, and any other value
        /// reads the special offer.
        /// </summary>
        private readonly PurchaseType shopType;
        private readonly IngameShopContainerWrapper ingameShopContainerWrapper;
        private readonly SpecialOfferWrapper specialOfferWrapper;

        public PurchaseTryEventTrackingProperties(IngameShopContainerWrapper ingameShopContainerWrapper)
        {
            this.ingameShopContainerWrapper = ingameShopContainerWrapper;
            this.shopType = PurchaseType.Shop;
        }

        public PurchaseTryEventTrackingProperties(SpecialOfferWrapper specialOfferWrapper)
        {
            this.specialOfferWrapper = specialOfferWrapper;
            this.shopType = PurchaseType.SpecialOffer;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var productId = string.Empty;
            var coinAmount = 0;
            var cashAmount = 0;

            // The branch must match the constructor that was used, because the wrapper of the
            // other kind is null here.
            if (shopType == PurchaseType.Shop)
            {
                productId = ingameShopContainerWrapper.Entity.StoreId;
                coinAmount = ingameShopContainerWrapper.Entity.ErhaltPrilazaCoin;
                cashAmount = ingameShopContainerWrapper.Entity.ErhaltEuro;
            }
            else
            {
                productId = specialOfferWrapper.Entity.StoreId;
                coinAmount = specialOfferWrapper.Entity.CoinsAmount;
                cashAmount = specialOfferWrapper.Entity.CashAmount;
            }

            var properties = new Dictionary<string, object>();

            //purchased Product
            properties.Add("Purchase Type", shopType);
            properties.Add("Store ID", productId);

            // This follows the same precedence as a completed purchase: coins win over cash, and
            // neither key appears when both amounts are zero or less.
            if (coinAmount > 0)
            {
                properties.Add("Ingame Currency Type", ResourceType.PrilazaCoins);
                properties.Add("Ingame Currency Amount", coinAmount);
            }
            else if (cashAmount > 0)
            {
                properties.Add("Ingame Currency Type", ResourceType.Euro);
                properties.Add("Ingame Currency Amount", cashAmount);
            }

            return properties;
        }
    }
}

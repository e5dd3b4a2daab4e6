/*
 * Describes a completed store purchase. It logs the product ID, whether the conversion to a euro
 * price worked and that price, the store's local currency and price, the transaction ID, and the
 * in-game currency granted. At most one in-game currency is logged per purchase.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Enums;
using UnityEngine.Purchasing;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PurchaseSuccessEventTrackingProperties : BaseTrackingProperties
    {
        private readonly Product product;
        /// <summary>
        /// Holds the success flag and euro price from the exchange lookup.
        /// </summary>
        private readonly EuroExchangeStatus exchangeStatus;
        private readonly int coinsAmount;
        private readonly int cashAmount;

        public PurchaseSuccessEventTrackingProperties(Product product, int coinsAmount, int cashAmount, EuroExchangeStatus exchangeStatus)
        {
            this.product = product;
            this.coinsAmount = coinsAmount;
            this.cashAmount = cashAmount;
            this.exchangeStatus = exchangeStatus;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string,object>();

            //purchased Product
            properties.Add("ProductID", product.definition.storeSpecificId);

            //EURO exchange and price
            properties.Add("Currency Exchange Successfull", exchangeStatus.IsSuccessfull);
            properties.Add("EUR Price", exchangeStatus.Price);

            //user payment stats
            properties.Add("Payment Currency Type", product.metadata.isoCurrencyCode); // EUR
            // This is Unity IAP's localized price in the store currency, so it differs from the
            // euro price when the store uses another currency.
            properties.Add("Payment Currency Amount", product.metadata.localizedPrice); //2,99
            properties.Add("Transaction Id", product.transactionID);
            // Coins take precedence, so with 500 coins and 1000 cash only the coins are logged.
            // When both amounts are zero or less, neither currency key is added.
            if (coinsAmount > 0)
            {
                properties.Add("Ingame Currency Type", ResourceType.PrilazaCoins);
                properties.Add("Ingame Currency Amount", coinsAmount);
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

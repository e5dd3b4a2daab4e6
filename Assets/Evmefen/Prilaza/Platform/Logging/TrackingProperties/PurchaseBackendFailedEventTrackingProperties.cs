/*
 * Records a store purchase whose backend step failed. It logs the product's store-specific ID and
 * transaction ID from Unity IAP, plus the validation state from the in-game shop buy result.
 */
using System.Collections.Generic;
using Evmefen.Shared.UIEntities;
using UnityEngine.Purchasing;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class PurchaseBackendFailedEventTrackingProperties : BaseTrackingProperties
    {
        private readonly Product product;
        private readonly IngameShopContainerBuyResult containerBuyResult;

        public PurchaseBackendFailedEventTrackingProperties(Product product, IngameShopContainerBuyResult buyResult)
        {
            this.product = product;
            this.containerBuyResult = buyResult;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            // The store-specific ID is used rather than the cross-store product ID, as in the
            // success event.
            properties.Add("ProductID", product.definition.storeSpecificId);

            properties.Add("Transaction Id", product.transactionID);
            properties.Add("ValidState", containerBuyResult.ValidState);
            
           
            return properties;
        }
    }
}

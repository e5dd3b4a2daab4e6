/*
 * Hard-coded prices for known store product ids. These are used when no store price is available.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging
{
    public class FallbackStorePriceProvider
    {
        private static readonly Dictionary<string, decimal> PriceDict = new Dictionary<string, decimal>
        {
            {"coin_pack_s", new decimal(4.99)},
            {"coin_pack_m", new decimal(9.99)},
            {"coin_pack_l", new decimal(19.99)},
            {"coin_pack_xl", new decimal(49.99)},
            {"coin_pack_xxl", new decimal(99.99)},
            {"offer_starter_pack_01", new decimal(4.99)},
        };

        public decimal GetPrice(string productId)
        {
            // Unknown ids return 0, so callers cannot tell them from a free product. A null id
            // throws from ContainsKey.
            return !PriceDict.ContainsKey(productId) ? new decimal(0) : PriceDict[productId];
        }
    }
}

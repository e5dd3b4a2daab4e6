/*
 * Logs a coin-balance event: the account balance passed in, a transaction text and its purpose,
 * and optionally an item name.
 */
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class ResourcesTrackingProperties : BaseTrackingProperties
    {
        private readonly int accountBalanceCoins;
        /// <summary>
        /// Both strings are free-form and are logged unchanged.
        /// </summary>
        private readonly string coinsTransaction;
        private readonly string coinsTransactionPurpose;
        private readonly string itemId;

        /// <summary>
        /// Delegates with a null ID, which leaves out the item-name key.
        /// </summary>
        public ResourcesTrackingProperties(int accountBalance, string transaction, string transactionPurpose)
        :this(accountBalance, transaction, transactionPurpose, null)
        {
        }

        public ResourcesTrackingProperties(int accountBalance, string transaction, string transactionPurpose, string id)
        {
            this.accountBalanceCoins = accountBalance;
            this.coinsTransaction = transaction;
            this.coinsTransactionPurpose = transactionPurpose;
            this.itemId = id;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();
            properties.Add("Account Balance", accountBalanceCoins);
            properties.Add("Transaction", coinsTransaction);
            properties.Add("Transaction Purpose",  coinsTransactionPurpose);
            // Only null skips the key, so an empty string is still logged.
            if (itemId != null)
            {
                properties.Add("Item Name", itemId);
            }

            return properties;
        }
    }
}

/*
 * Serializable snapshot of exchange rates keyed by currency code, plus the UTC time they were
 * fetched.
 */
using System;
using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging
{
    [Serializable]
    public class CurrencyExchange
    {
        public List<KeyValuePair<string, decimal>> Rates { get; set; }
        public DateTime LastRefreshTime { get; set; }
    }
}

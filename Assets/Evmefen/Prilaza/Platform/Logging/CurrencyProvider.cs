/*
 * Converts a local price into euros using daily reference rates from the European Central Bank,
 * cached in player prefs. GetEurPrice reads the cache and calls GetCurrencyListFromWeb when the
 * cache is missing or stale. That method parses the XML feed, appends EUR at 1 and writes the
 * result back to player prefs for later calls. A value of -1 signals that no rate could be found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Xml;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Platform.Logging
{
    public class CurrencyProvider
    {
        public decimal GetEurPrice(string isoCurrencyCode, decimal localicedPrice)
        {
            var exchangeRates = IoC.Get<IPritatorPlayerPrefs>().GetCurrencyExchangeRates();
            // Refetch when nothing is cached, or when the cache is from an earlier UTC day and the
            // hour is 17 or later. For example, a cache from yesterday is still used at 10:00 UTC.
            // If the fetch fails, the result is null and the stale cache is not used.
            if (exchangeRates == null || (exchangeRates.LastRefreshTime.Date < DateTime.UtcNow.Date && DateTime.UtcNow.Hour > 16))
                exchangeRates = GetCurrencyListFromWeb();

            var euroExchangeRate = new decimal(-1);
            if (exchangeRates == null)
                return euroExchangeRate;

            try
            {
                // No break here, so the last matching entry wins. An unknown code leaves the rate
                // at -1.
                foreach (var rate in exchangeRates.Rates)
                {
                    if (rate.Key != isoCurrencyCode)
                        continue;

                    euroExchangeRate = rate.Value;
                }

                if (euroExchangeRate < 0)
                    return euroExchangeRate;

                // Rates are units of the currency per euro, so the price is divided: 10.00 at rate
                // 1.10 gives 9.09. A zero rate throws, and the catch then returns 0.
                return decimal.Round(localicedPrice / euroExchangeRate, 2);
            }
            catch (Exception exc)
            {

                Debug.LogException(exc.InnerException);
                return euroExchangeRate;
            }
        }

        private CurrencyExchange GetCurrencyListFromWeb()
        {
            try
            {
                var rateList = new List<KeyValuePair<string, decimal>>();
                var request = (HttpWebRequest) WebRequest.Create("http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml");
                request.Method = "GET";
                request.Timeout = 2000;
                using (var response = request.GetResponse())
                using (var reader = XmlReader.Create(response.GetResponseStream()))
                {
                    // The feed nests Cube elements. The element carrying a time attribute wraps
                    // the per-currency Cubes and is skipped below.
                    reader.ReadToFollowing("Cube");
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                            continue;
                        if (reader.GetAttribute("time") != null)
                            continue;

                        rateList.Add(new KeyValuePair<string, decimal>(reader.GetAttribute("currency"),
                            decimal.Parse(reader.GetAttribute("rate"), CultureInfo.InvariantCulture)));
                    }
                }
                // EUR is not in the feed, so it is added at 1 and euro prices pass through
                // unchanged.
                rateList.Add(new KeyValuePair<string, decimal>("EUR", new decimal(1)));
                var exchange = new CurrencyExchange
                {
                    LastRefreshTime = DateTime.UtcNow,
                    Rates = rateList
                };
                IoC.Get<IPritatorPlayerPrefs>().SetCurrencyExchangeRates(exchange);
                return exchange;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }
    }
}

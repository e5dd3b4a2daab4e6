/*
 * Logs a special offer that was shown: its store ID, its euro price from the payment manager, and
 * the time left. Any exception while building the entries, such as a failing price lookup, yields
 * an empty dictionary instead of propagating.
 */
using System;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class SpecialOfferDisplayedTrackingProperties : BaseTrackingProperties
    {
        private readonly SpecialOfferWrapper specialOfferWrapper;

        public SpecialOfferDisplayedTrackingProperties(SpecialOfferWrapper specialOfferWrapper)
        {
            this.specialOfferWrapper = specialOfferWrapper;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            try
            {
                var properties = new Dictionary<string, object>();

                properties.Add("Store ID", specialOfferWrapper.Entity.StoreId);
                properties.Add("Price", IoC.Get<IInAppPaymentManager>().GetEuroExchange(specialOfferWrapper.Entity.StoreId).Price);
                // The three values are the same span in different units, not parts of it, so 1 h
                // 30 min gives 1.5, 90 and 5400.
                properties.Add("Time Remaining Hours", specialOfferWrapper.TimeRemaining.TotalHours);
                properties.Add("Time Remaining Minutes", specialOfferWrapper.TimeRemaining.TotalMinutes);
                properties.Add("Time Remaining Seconds", specialOfferWrapper.TimeRemaining.TotalSeconds);

                return properties;
            }
            catch (Exception)
            {
                // Entries already added are discarded, so the event carries either all values or
                // none.
                return new Dictionary<string, object>();
            }
        }
    }
}

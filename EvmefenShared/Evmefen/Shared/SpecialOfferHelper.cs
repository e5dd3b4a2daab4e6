/*
 * Manages special-offer timing and creation. CreateSpecialOffer builds offers from configuration
 * entries and sets their Duration and ValidUnil. IsOfferNew rejects entries whose StoreId already
 * appears among the offers or transactions. ApplyDurationOnSpecialOffer and ExpireSpecialOffer
 * change offers in place and return the same list they were given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Entities.SpecialOffers;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared
{
    public static class SpecialOfferHelper
    {
        public static List<SpecialOffer> ApplyDurationOnSpecialOffer(List<SpecialOffer> specialOffers)
        {
            foreach (var specialOffer in specialOffers)
            {
                // Every offer's deadline restarts from the current UTC time: a 2-hour Duration
                // applied at 10:00 gives 12:00, whatever ValidUnil held before.
                specialOffer.ValidUnil = DateTime.UtcNow + specialOffer.Duration;
            }

            return specialOffers;
        }

        public static List<SpecialOffer> ExpireSpecialOffer(List<SpecialOffer> specialOffers, string storeId)
        {
            var specialOffer = specialOffers.FirstOrDefault(m => m.StoreId.Equals(storeId));
            // Only an offer already past ValidUnil gets its Duration zeroed, so a later
            // ApplyDurationOnSpecialOffer sets its ValidUnil to now and it stays expired.
            if (specialOffer != null && IsSpecialOfferExpired(specialOffer))
            {
                specialOffer.Duration = TimeSpan.Zero;
            }

            return specialOffers;
        }

        public static bool IsSpecialOfferExpired(SpecialOffer offer)
        {
            // The bound is inclusive: an offer whose ValidUnil equals now counts as expired.
            return offer.ValidUnil <= DateTime.UtcNow;
        }

        public static bool IsOfferNew(SpecialOfferEntryKonfiguration entry, List<SpecialOffer> specialOffers, List<Transaction> transactions)
        {
            //check if special offer is existing
            if (specialOffers.Exists(m => m.StoreId.Equals(entry.StoreId)))
            {
                return false;
            }
            //check if transaction is already done
            else if (transactions.Exists(m => m.ProductId.Equals(entry.StoreId)))
            {
                return false;
            }

            return true;
        }

        public static SpecialOffer CreateSpecialOffer(SpecialOfferEntryKonfiguration entry)
        {
            var specialOffer = new SpecialOffer();
            specialOffer.CashAmount = entry.CashAmount;
            specialOffer.CoinsAmount = entry.CoinsAmount;
            specialOffer.Title = entry.Title;
            specialOffer.Id = entry.Id;
            specialOffer.ClublevelActivation = entry.ClublevelActivation;
            specialOffer.Rabatt = entry.Rabatt;
            specialOffer.LootboxRef = entry.LootboxRef;
            specialOffer.StoreId = entry.StoreId;
            // ValidUnil and Duration come from the same configured duration, so ValidUnil lies
            // Duration past the creation time.
            specialOffer.ValidUnil = DateTime.UtcNow + entry.Duration.ToTimeSpan();
            specialOffer.SpriteName = entry.SpriteName;
            specialOffer.Duration = entry.Duration.ToTimeSpan();
            specialOffer.Fussballspieler = entry.Fussballspieler.CreateFussballspieler();

            return specialOffer;
        }
    }
}

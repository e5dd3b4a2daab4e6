/*
 * Describes a bought special offer by merging three sets of entries into one dictionary. The first
 * set holds the offer's own store ID, euro price, coin and cash amounts and time left. The second
 * holds the entries of the lootbox inside it, and the third, only when the offer includes a
 * football player, holds the shared player entries. The nested property objects are created and
 * initialised here, and their Properties are copied key by key. All keys across the three sets
 * must therefore differ, because Dictionary.Add throws on a duplicate.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Builder;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.Payment;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    public class SpecialOfferPurchaseTrackingProperties : BaseTrackingProperties
    {
        private readonly SpecialOfferWrapper specialOfferWrapper;
        private readonly LootboxContentWrapper lootboxWrapper;

        public SpecialOfferPurchaseTrackingProperties(SpecialOfferWrapper specialOfferWrapper, LootboxContentWrapper lootboxWrapper)
        {
            this.specialOfferWrapper = specialOfferWrapper;
            this.lootboxWrapper = lootboxWrapper;
        }

        protected override IDictionary<string, object> CreateProperties()
        {
            var properties = new Dictionary<string, object>();

            properties.Add("Store ID", specialOfferWrapper.Entity.StoreId);
            properties.Add("Price", IoC.Get<IInAppPaymentManager>().GetEuroExchange(specialOfferWrapper.Entity.StoreId).Price);
            // These are the raw amounts from the offer entity, logged even when zero, unlike in
            // the purchase events.
            properties.Add("HC", specialOfferWrapper.Entity.CoinsAmount);
            properties.Add("SC", specialOfferWrapper.Entity.CashAmount);
            properties.Add("Time Remaining Hours", specialOfferWrapper.TimeRemaining.TotalHours);
            properties.Add("Time Remaining Minutes", specialOfferWrapper.TimeRemaining.TotalMinutes);
            properties.Add("Time Remaining Seconds", specialOfferWrapper.TimeRemaining.TotalSeconds);

            // add lootbox tracking properties
            LootboxTrackingProperties.Lootbox = lootboxWrapper.Lootbox;
            // These are static settings, so they must be set before the lootbox properties are
            // built. They stay set after this method, which does not reset them.
            LootboxTrackingProperties.DontTrackCurrencies = true;
            var lootboxTrackingProperties = new LootboxTrackingProperties(lootboxWrapper.Entity).Init();
            foreach (var lootboxTrackingProperty in lootboxTrackingProperties.Properties)
            {
                properties.Add(lootboxTrackingProperty.Key, lootboxTrackingProperty.Value);
            }

            // add footballplayer tracking properties. 
            //use only if special offer contains a footballplayers
            properties.Add("Player Count", specialOfferWrapper.Entity.Fussballspieler == null ? 0 : 1);
            // The player is wrapped into a candidate through the builder and passed with a null
            // resource, so no player currency keys are added.
            if (specialOfferWrapper.Entity.Fussballspieler != null)
            {
                var fussballspielerCandidateBuilder = new FussballspielerCandidateBuilder();
                fussballspielerCandidateBuilder.Fussballspieler = specialOfferWrapper.Entity.Fussballspieler;
                var playerTrackingProperties = new PlayerTrackingProperties(FussballspielerCandidate.CreateInstance(fussballspielerCandidateBuilder, false), null).Init();
                foreach (var playerTrackingProperty in playerTrackingProperties.Properties)
                {
                    properties.Add(playerTrackingProperty.Key, playerTrackingProperty.Value);
                }
            }

            return properties;
        }
    }
}

using System.Collections.Generic;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.SpecialOffers
{
    /// <summary>
    /// State of the special offers
    /// </summary>
    [DataContract]
    public class SpecialOffersState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialOffersState"/> class.
        /// </summary>
        public SpecialOffersState()
        {
            // Starts with no offers. LastPurchase stays null until a purchase is stored.
            this.SpecialOffers = new List<SpecialOffer>();
        }

        /// <summary>
        /// Gets or sets the special offers.
        /// </summary>
        /// <value>
        /// The special offers.
        /// </value>
        [DataMember]
        public List<SpecialOffer> SpecialOffers { get; set; }

        /// <summary>
        /// Gets or sets the last purchase.
        /// </summary>
        /// <value>
        /// The last purchase.
        /// </value>
        [DataMember]
        public SpecialOfferPurchase LastPurchase { get; set; }
    }
}

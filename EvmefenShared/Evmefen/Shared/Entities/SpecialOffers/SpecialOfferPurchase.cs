using Evmefen.Shared.UIEntities;
using System.Runtime.Serialization;
namespace Evmefen.Shared.Entities.SpecialOffers
{
    /// <summary>
    /// Holds various data of a special offer for a possible future purchase.
    /// </summary>
    [DataContract]
    public class SpecialOfferPurchase
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the lootbox reference.
        /// </summary>
        /// <value>
        /// The lootbox reference.
        /// </value>
        [DataMember]
        public string LootboxRef { get; set; }

        /// <summary>
        /// Gets or sets the lootbox content.
        /// </summary>
        /// <value>
        /// The lootbox content.
        /// </value>
        [DataMember]
        public LootboxContent LootboxContent { get; set; }

        /// <summary>
        /// Gets or sets the cash amount.
        /// </summary>
        /// <value>
        /// The cash amount.
        /// </value>
        [DataMember]
        public int CashAmount { get; set; }

        /// <summary>
        /// Gets or sets the coins amount.
        /// </summary>
        /// <value>
        /// The coins amount.
        /// </value>
        [DataMember]
        public int CoinsAmount { get; set; }

        /// <summary>
        /// Gets or sets the fussballspieler.
        /// </summary>
        /// <value>
        /// The fussballspieler.
        /// </value>
        [DataMember]
        public Fussballspieler Fussballspieler { get; set; }
    }
}

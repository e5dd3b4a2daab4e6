using System.Runtime.Serialization;
using System;

namespace Evmefen.Shared.Entities.SpecialOffers
{
    /// <summary>
    /// Models the special offer data structure for communication purposes
    /// </summary>
    [DataContract]
    public class SpecialOffer
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the store identifier.
        /// </summary>
        /// <value>
        /// The store identifier.
        /// </value>
        [DataMember]
        public string StoreId { get; set; }

        /// <summary>
        /// Gets or sets the rabatt.
        /// </summary>
        /// <value>
        /// The rabatt.
        /// </value>
        [DataMember]
        public int Rabatt { get; set; }

        /// <summary>
        /// Gets or sets the level of the clublevel activation.
        /// </summary>
        /// <value>
        /// The level of the clublevel activation.
        /// </value>
        [DataMember]
        public int ClublevelActivation { get; set; }

        /// <summary>
        /// Gets or sets the lootbox reference.
        /// </summary>
        /// <value>
        /// The lootbox reference.
        /// </value>
        [DataMember]
        public string LootboxRef { get; set; }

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
        /// Gets or sets the valid concrete will.
        /// </summary>
        /// <value>
        /// The valid until.
        /// </value>
        [DataMember]
        public DateTime ValidUnil { get; set; }

        /// <summary>
        /// Gets or sets the fussballspieler.
        /// </summary>
        /// <value>
        /// The fussballspieler.
        /// </value>
        [DataMember]
        public Fussballspieler Fussballspieler { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        [DataMember]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Gets or sets the name of the sprite.
        /// </summary>
        /// <value>
        /// The name of the sprite.
        /// </value>
        [DataMember]
        public string SpriteName { get; set; }
    }
}

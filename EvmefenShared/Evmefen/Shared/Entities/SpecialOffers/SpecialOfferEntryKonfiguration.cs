using Evmefen.Shared.Entities.Items;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.SpecialOffers
{
    /// <summary>
    /// holds all date about a specialoffereny 
    /// </summary>
    [DataContract]
    public class SpecialOfferEntryKonfiguration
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
        /// Gets or sets the store's identifier.
        /// </summary>
        /// <value>
        /// The store's identifier.
        /// </value>
        [DataMember]
        public string StoreId { get; set; }

        /// <summary>
        /// Gets or sets the rabatt.
        /// </summary>
        /// <value>
        /// The rabatt in percentage.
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
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        [DataMember]
        public EntityTimeSpan Duration { get; set; }
        /// <summary>
        /// Gets or sets the fussballspieler config.
        /// </summary>
        /// <value>
        /// The fussballspieler config.
        /// </value>
        [DataMember]
        public SpecialOfferFussballspielerKonfiguration Fussballspieler { get; set; }
        /// <summary>
        /// Gets or sets the name of the sprite.
        /// </summary>
        /// <value>
        /// The name of the sprite.
        /// </value>
        [DataMember]
        public string SpriteName { get; set; }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <param name="dataPackage">The data package.</param>
        /// <returns></returns>
        public string HasError(DataPackage dataPackage)
        {
            // Every message starts with this prefix so the failing entry can be found by Id. The
            // first failing check wins.
            string errorRoot = $"The SpecialOfferEntry: {Id} has an error";
            // LootboxRef must equal some LootboxName in the data package exactly, using string ==,
            // which is case-sensitive. This check runs before the Id check, so an entry that fails
            // both reports the lootbox.
            if(!dataPackage.LootboxRef.Exists(x=>x.LootboxName == LootboxRef))
                return errorRoot + $" LootboxRef {LootboxRef} doenst exists in the datapackage";
            // Id 0 is rejected here. Duplicate Ids across entries are caught by
            // SpecialOfferKonfiguration.HasError.
            if (Id == 0)
                return errorRoot + $" Id may not be 0";

            // An empty string means no error, which is what callers test with IsNullOrEmpty.
            return string.Empty;
        }
    }
}

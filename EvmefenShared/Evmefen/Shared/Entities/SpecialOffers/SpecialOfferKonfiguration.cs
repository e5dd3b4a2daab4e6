using Evmefen.Shared.Entities.Items;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;
namespace Evmefen.Shared.Entities.SpecialOffers
{


    /// <summary>
    /// Holds all special offers
    /// </summary>
    public class SpecialOfferKonfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialOfferKonfiguration"/> class.
        /// </summary>
        public SpecialOfferKonfiguration()
        {
            this.SpecialOffers = new List<SpecialOfferEntryKonfiguration>();
        }

        /// <summary>
        /// Gets or sets the special offers.
        /// </summary>
        /// <value>
        /// The pecial offers.
        /// </value>
        [DataMember]
        public List<SpecialOfferEntryKonfiguration> SpecialOffers { get; set; }

        /// <summary>
        /// Gets a specialoffer entry.
        /// </summary>
        /// <param name="clublevelActivation">The clublevel activation.</param>
        /// <returns></returns>
        public SpecialOfferEntryKonfiguration GetSpecialOfferEntry(int clublevelActivation)
        {
            // A null list yields null, not an empty result, so callers must check for null.
            if (SpecialOffers == null)
                return null;
            // Returns the first entry in list order whose activation level is reached, not the
            // highest one. With entries at 5 then 2, level 6 gets the 5 entry and level 3 gets the
            // 2 entry.
            return SpecialOffers.FirstOrDefault(x => clublevelActivation >= x.ClublevelActivation);
        }

        /// <summary>
        /// Gets all available special offer entries.
        /// </summary>
        /// <param name="clublevelActivation">The clublevel activation.</param>
        /// <returns></returns>
        public IList<SpecialOfferEntryKonfiguration> GetAllAvailableSpecialOfferEntries(int clublevelActivation)
        {
            if (SpecialOffers == null)
                return null;
            // FindAll returns a new list, which is empty when no entry is unlocked yet.
            return this.SpecialOffers.FindAll(x => clublevelActivation >= x.ClublevelActivation);
        }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <param name="dataPackage">The data package.</param>
        /// <returns></returns>
        public string HasError(DataPackage dataPackage)
        {
            if (SpecialOffers == null)
                return "Specialoffers is null in the SpecialOfferKonfiguration!";

            // The duplicate check runs before an entry's own validation, so a repeated Id is
            // reported even if that entry is otherwise valid. Validation stops at the first error.
            List<int> knownIds = new List<int>();
            foreach (var offer in this.SpecialOffers)
            {
                if (knownIds.Contains(offer.Id))
                    return $"The Id {offer.Id} is contained multiple times in the SpecialOffers.";

                knownIds.Add(offer.Id);
                string error = offer.HasError(dataPackage);
                if (!string.IsNullOrEmpty(error))
                    return error;
            }

            return string.Empty;
        }
    }
}

using System.Collections.Generic;

namespace Evmefen.Prilaza.Platform.Logging.TrackingProperties
{
    /// <summary>
    /// Properties of the Shop_ItemPurchased event: the event alone says it; the resources it cost are tracked on their own.
    /// </summary>
    public class ItemPurchasedTrackingProperties : BaseTrackingProperties
    {
        /// <summary>
        /// Returns an empty dictionary rather than null; this event carries no properties of its
        /// own.
        /// </summary>
        protected override IDictionary<string, object> CreateProperties()
        {
            return new Dictionary<string, object>();
        }
    }
}

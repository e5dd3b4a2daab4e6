/*
 * Data contract for an in-game shop purchase request, carrying a receipt string together with an
 * ISO currency code and a localized price.
 */
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class IngameShopContainerBuyRequest
    {
        [DataMember]
        public string Receipt { get; set; }

        [DataMember]
        public string IsoCurrencyCode { get; set; }

        [DataMember]
        public decimal LocalizedPrice { get; set; }
    }
}

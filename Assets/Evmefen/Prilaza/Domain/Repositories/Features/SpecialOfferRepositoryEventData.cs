/*
 * Payload published by SpecialOfferRepository, pairing the event kind with the current offer,
 * possibly null.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Domain.Repositories.Features {
    public class SpecialOfferRepositoryEventData {
        public SpecialOfferWrapper Wrapper { get; set; }
        public SpecialOfferRepositoryEvents EventType { get; set; }
    }
}

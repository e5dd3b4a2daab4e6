/*
 * Carries the kind of special-offer event that a special-offer view raises, fixed when the payload
 * is built.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialOfferViewEventPayload
    {
        public SpecialOfferEventType RisingEvent { get; private set; }

        public SpecialOfferViewEventPayload(SpecialOfferEventType eventType)
        {
            RisingEvent = eventType;
        }
    }
}

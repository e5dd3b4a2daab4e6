using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts._0.Presentation.Entities.SpecialOffer;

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

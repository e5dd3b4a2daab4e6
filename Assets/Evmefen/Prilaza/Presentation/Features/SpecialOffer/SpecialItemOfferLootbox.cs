/*
 * Shows a special offer's lootbox title and its count formatted as purchases left.
 * OnLootBoxInfoClicked raises a LootboxInfoClicked payload through the event system resolved from
 * IoC.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialItemOfferLootbox : MonoBehaviour
    {
        public Text OfferLabel;
        public Text OfferCardsCount; 

        public void Init(SpecialOfferWrapper offer)
        {
            // LootBoxTitle is used as a localisation key, not as display text.
            OfferLabel.text = IoC.Get<ILoca>().Get(offer.LootBoxTitle);
            OfferCardsCount.text = offer.LootBoxCount.ToIntToPurchasesLeft().GetValue();
        }

        public void OnLootBoxInfoClicked()
        {
            IoC.Get<IEventSystem>().Notify(new SpecialOfferViewEventPayload(SpecialOfferEventType.LootboxInfoClicked));
        }
    }
}

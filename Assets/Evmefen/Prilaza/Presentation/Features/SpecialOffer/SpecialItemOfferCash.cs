/*
 * Shows a special offer's cash amount on one text field, formatted with group separators through a
 * loca var when Init receives the offer.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.SpecialOffer
{
    public class SpecialItemOfferCash : MonoBehaviour
    {
        public Text CashValue;
        public void Init(SpecialOfferWrapper offer)
        {
            CashValue.text = offer.Entity.CashAmount.ToNumberGroupSeparatorLocaVar().GetValue();
        }
    }
}

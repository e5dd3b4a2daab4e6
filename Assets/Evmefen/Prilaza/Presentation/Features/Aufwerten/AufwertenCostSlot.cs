/*
 * Fills one upgrade cost row from its model. When the player holds enough of the item, the row
 * shows a checkmark; otherwise it shows the highlighted shortfall and a buy button labelled with
 * the item's cost. Clicking that button raises a BuyZwischenItem event carrying the id of the item
 * stored by Init, so Init must run before OnClick.
 */
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Aufwerten
{
    public class AufwertenCostSlot : MonoBehaviour
    {
        public GameObject Checkmark;
        public Text Amount;
        public Image Icon;
        public GameObject Button;
        public Text ButtonCostsLabel;

        private const string NotEnoughItemsColorTag = "ff0000ff";

        private Shared.Entities.Items.Item item;

        public void Init(AufwertenCostSlotModel model)
        {
            item = model.Item;
            
            // Holding exactly the needed amount counts as enough, so 3 of 3 shows a checkmark and
            // "3 / 3".
            if (model.AmountInInventory >= model.NeededAmount)
            {
                Checkmark.SetActive(true);
                Amount.text = model.AmountInInventory + " / " + model.NeededAmount;
                Button.SetActive(false);
            }
            else // not enough of theese items, show cost option with hardcurrency
            {
                Checkmark.SetActive(false);
                // Only the held amount is wrapped in the colour tag, so 2 of 5 reads
                // "<color=#ff0000ff>2</color> / 5".
                Amount.text = $"<color=#{NotEnoughItemsColorTag}>" + model.AmountInInventory + "</color> / " + model.NeededAmount;
                Button.SetActive(true);
                ButtonCostsLabel.text = model.Item.Cost.Value.ToString();
            }

            IoC.Get<IIconSetter>().SetIcon(model.Item, Icon);
        }

        public void OnClick()
        {
            IoC.Get<IEventSystem>().Notify(new AufwertenPayloadEvents(AufwertenEvents.BuyZwischenItem, item.Id));
        }
    }
}

/*
 * Shows one training item's details and turns its buttons into ItemDetailsEvents: Init sets which
 * buttons show and what they do, and UpdateView fills the name, building and amount.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class ItemDetailsView : BaseView {

        public Text ItemName;
        public Text BuildingName;
        public Text Amount;
        public Button NextButton;
        public Button BeforeButton;
        public Button UseButton;
        public Button CloseButton;

        public void Init(bool canSwitch, bool isSlotFree, bool canBeUsed) {
            this.NextButton.gameObject.SetActive(canSwitch);
            this.BeforeButton.gameObject.SetActive(canSwitch);
            // Use shares the switch buttons' flag for visibility but is clickable only when the
            // slot is free and the item can be used: canSwitch true with isSlotFree false shows
            // Use greyed out.
            this.UseButton.gameObject.SetActive(canSwitch);
            this.UseButton.interactable = isSlotFree && canBeUsed;

            // Each listener is cleared before it is added, so repeated Init calls still send one
            // event per click.
            this.NextButton.onClick.RemoveAllListeners();
            this.NextButton.onClick.AddListener(() => this.EventSystem.Notify(ItemDetailsEvents.Next));
            this.BeforeButton.onClick.RemoveAllListeners();
            this.BeforeButton.onClick.AddListener(() => this.EventSystem.Notify(ItemDetailsEvents.Before));
            this.UseButton.onClick.RemoveAllListeners();
            this.UseButton.onClick.AddListener(() => this.EventSystem.Notify(ItemDetailsEvents.Use));
            this.CloseButton.onClick.RemoveAllListeners();
            // Close runs the view's own Close instead of notifying the event system.
            this.CloseButton.onClick.AddListener(this.Close);
        }

        public void UpdateView(TrainingsitemWrapper itemWrapper, string buildingName) {
            this.ItemName.text = this.Loca.Get(itemWrapper.Entity.Name);
            this.BuildingName.text = buildingName;
            // The amount is shown with plain ToString, without localization.
            this.Amount.text = itemWrapper.Amount.ToString();
        }
    }
}

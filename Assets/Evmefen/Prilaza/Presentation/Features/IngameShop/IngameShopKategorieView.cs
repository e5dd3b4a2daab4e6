/*
 * Builds one shop category's UI: Init keeps a model of the category and sets its localized name,
 * and each AddContainer call instantiates one prefab under ContainerParent with a label and a
 * purchase button.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.IngameShop {
    public class IngameShopKategorieView : MonoBehaviour {
        public Text Name;
        public Transform ContainerParent;
        public GameObject ContainerPrefab;

        public IngameShopKategorieModel ShopKategorie { get; private set; }

        public void Init(IngameShopKategorieWrapper katWrapper) {
            this.ShopKategorie = new IngameShopKategorieModel(katWrapper);
            this.Name.text = IoC.Get<ILoca>().Get(katWrapper.Entity.Name);
        }

        public void AddContainer(IngameShopContainerWrapper container) {
            var containerObject = Instantiate(this.ContainerPrefab, this.ContainerParent);
            containerObject.name = container.Entity.Name;

            // The label is the localized container name, a space, and the price formatted as cash.
            containerObject.GetComponentInChildren<Text>().text =
                IoC.Get<ILoca>().Get(container.Entity.Name) + " " + container.Price.ToCashLocaVar().GetValue();

            var button = containerObject.GetComponentInChildren<Button>();
            // The button can be clicked only when purchases remain and the club level is high
            // enough.
            button.interactable = container.HasPurchasesLeft && !container.IsClubLevelTooLow;
            // Each click sends a ContainerSelected payload carrying this container; adding the
            // same container twice makes two buttons.
            button.onClick.AddListener(() =>
                IoC.Get<IEventSystem>().Notify(new IngameShopPayload(IngameShopEvents.ContainerSelected, container)));
        }
    }
}

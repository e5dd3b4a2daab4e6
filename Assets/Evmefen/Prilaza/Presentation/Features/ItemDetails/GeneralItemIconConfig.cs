/*
 * Fills an item's icon and icon background through the registered IIconSetter, then tints the
 * background by the item's rarity. It logs a warning and returns early when the item or the Icon
 * image is missing.
 */
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Shared.Entities.Items;
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.ItemDetails {
    public class GeneralItemIconConfig : MonoBehaviour, IItemConfig {

        public Image IconBg;
        public Image Icon;

        public void UpdateView(Item item) {
            if (item == null) {
                Debug.LogWarning("The provided item is null!");
                return;
            }

            if (this.Icon == null) {
                Debug.LogWarning("No image has been assigned for: " + item.Name);
                return;
            }

            IoC.Get<IIconSetter>().SetIcon(item, this.Icon);
            IoC.Get<IIconSetter>().SetIconBg(item, this.IconBg);

            // This runs after SetIconBg, so the rarity colour is the final background tint set in
            // this method.
            IconBg.color = ColorProvider.Instance.GetRaritaet(item.Raritaetsstufe, true);
        }
    }
}

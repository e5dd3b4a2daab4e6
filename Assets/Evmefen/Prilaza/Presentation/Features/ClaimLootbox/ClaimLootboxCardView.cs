/*
 * Fills one revealed lootbox card for an item: its name and short description come from
 * IItemLocaProvider, its icon goes into one of two images depending on whether it is a
 * ZwischenItem, and the border and background are tinted by rarity.
 */
using Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ClaimLootbox
{
    public class ClaimLootboxCardView : MonoBehaviour
    {
        public Image CardBorder;
        public Sprite NormalBorderSprite;
        public Sprite RareBorderSprite;
        public Image CardBackground;
        public GameObject CardIconBg;
        public Image CardIcon;
        public Image ZwischenItemIcon;
        public Text CardName;
        public Text CardDescription;

        public void Init(Item item)
        {
            CardName.text = IoC.Get<IItemLocaProvider>().GetItemName(item);
            CardDescription.text = IoC.Get<IItemLocaProvider>().GetItemKurzBeschreibung(item);
            
            // ZwischenItem icons go into their own image, and the two SetActive calls below show
            // exactly one of the icon background and ZwischenItemIcon.
            if (item.Type != EntityType.ZwischenItem)
            {
                IoC.Get<IIconSetter>().SetIcon(item, CardIcon);
            }
            else
            {
                IoC.Get<IIconSetter>().SetIcon(item, ZwischenItemIcon);
            }
            CardIconBg.SetActive(item.Type != EntityType.ZwischenItem);
            ZwischenItemIcon.gameObject.SetActive(item.Type == EntityType.ZwischenItem);

            // The border and the background take the same rarity color.
            var color = SingletonMonoBehaviour<ColorProvider>.Instance.GetRaritaet(item.Raritaetsstufe, false);
            CardBorder.color = color;
            CardBackground.color = color;
            // Episch and Legendaer items get the rare border sprite, and every other rarity gets
            // the normal one.
            CardBorder.sprite = item.Raritaetsstufe == Raritaetsstufe.Episch || item.Raritaetsstufe == Raritaetsstufe.Legendaer
            ? RareBorderSprite : NormalBorderSprite;
        }
    }
}

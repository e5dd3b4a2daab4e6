/*
 * Shows an item count on a badge by assigning the configured sprite and formatting the amount
 * through the item-count localization variable.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Trainingsgebaeude
{
    public class BadgeView : MonoBehaviour
    {
        public Image BadgeImage;
        public Sprite BadgeSprite;
        public Text Amount;

        public void Init(int amount)
        {
            BadgeImage.sprite = BadgeSprite;
            Amount.text = amount.ToItemCountBadgeVar().GetValue();
        }
    }
}

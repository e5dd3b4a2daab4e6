/*
 * Fills one feature row of a build-menu tooltip with an icon. Training types map to their own
 * sprites, items are resolved to a training type where possible, and lootbox rows use one fixed
 * sprite. BuildMenuEntryTooltipView creates one of these views per row and sets the Text itself.
 */
using Evmefen.Shared.Entities.Items;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.BuildMenu
{
    public class BuildMenuEntryTooltipFeatureView : MonoBehaviour
    {
        public Sprite LootboxSprite;
        public Sprite FaehigkeitsSprite;
        public Sprite TrainingsSprite;
        public Sprite KonditionsSprite;
        public Sprite ErholungsSprite;
        public Image Image;
        public Text Text;

        /// <summary>
        /// Any training type not listed here falls back to TrainingsSprite, the same sprite that
        /// Standardtraining uses.
        /// </summary>
        public void UpdateImage(TrainingsitemTyp type)
        {
            switch (type)
            {
                case TrainingsitemTyp.Standardtraining:
                {
                    Image.sprite = TrainingsSprite;
                } break;
                case TrainingsitemTyp.Faehigkeitstraining:
                {
                    Image.sprite = FaehigkeitsSprite;
                } break;
                case TrainingsitemTyp.Konditionstraining:
                {
                    Image.sprite = KonditionsSprite;
                } break;
                case TrainingsitemTyp.Erholung:
                {
                    Image.sprite = ErholungsSprite;
                } break;
                default:
                {
                    Image.sprite = TrainingsSprite;
                } break;
            }
        }

        /// <summary>
        /// Only an item whose Type is TrainingsItem and that really is a TrainingsItem gets a
        /// type-specific sprite. Every other item, including one whose cast fails, shows
        /// FaehigkeitsSprite.
        /// </summary>
        public void UpdateImage(Item item)
        {
            if (item.Type == EntityType.TrainingsItem)
            {
                var trainingItem = item as TrainingsItem;
                if (trainingItem != null)
                {
                    UpdateImage(trainingItem.Typ);
                    return;
                }
            }

            Image.sprite = FaehigkeitsSprite;
        }

        public void UpdateLootboxImage()
        {
            Image.sprite = LootboxSprite;
        }
    }
}

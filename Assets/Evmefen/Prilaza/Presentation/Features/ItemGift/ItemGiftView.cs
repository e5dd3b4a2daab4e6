/*
 * Shows a lootbox gift with the localized name of its first item and the total item count; Skip
 * sends ItemGiftEvents.Skip.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemGift
{
    public class ItemGiftView : BaseView
    {
        public Text ItemName;
        public Text ItemCount;

        public void Init(LootboxContentWrapper lootboxContent)
        {
            // Only item 0 is named, even when the box holds several kinds of item.
            ItemName.text = Loca.Get(lootboxContent.GetLootBoxItem(0).Item.Name);
            ItemCount.text = lootboxContent.AllItemCount.ToString();
        }

        public void Skip()
        {
            EventSystem.Notify(ItemGiftEvents.Skip);
        }
    }
}

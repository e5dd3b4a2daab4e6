/*
 * Fills a tactic item card from a TaktikItemWrapper and reports interaction with it as item
 * events. Init stores the wrapper and shows the localized name and the amount. It then resets and
 * refills the effect list and passes the item entity to every IItemConfig component on the same
 * object. ClaimLootBox reads the stored wrapper, so Init must have run first.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Presentation.Features.ItemGebaeude;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Generic.TaktikItemCard;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// The card of a tactic item: its name, its effects on the parts of the team and the item configs of its object.
    /// </summary>
    public class TaktikCardView : MonoBehaviour
    {
        public Text Name;
        public Text Amount;
        public TaktikEffectController EffectController;

        public TaktikItemWrapper TaktikItem { get; private set; }

        public void Init(TaktikItemWrapper itemWrapper)
        {
            TaktikItem = itemWrapper;
            Name.text = IoC.Get<ILoca>().Get(itemWrapper.Entity.Name);
            Amount.text = itemWrapper.Amount.ToString();

            // Reset runs on every Init because the same card can be initialized again for another
            // item.
            EffectController.Reset();
            EffectController.Init(itemWrapper);

            foreach (var itemConfig in GetComponents<IItemConfig>())
            {
                itemConfig.UpdateView(itemWrapper.Entity);
            }
        }

        public void ClaimLootBox()
        {
            var uniqueId = TaktikItem.Entity.UniqueId;
            // ItemClaimed is not sent here but added to the LockView's callback, so it follows
            // only when that view invokes it. Without a LockView only ItemInteracted is sent.
            var lockView = GetComponentInChildren<LockView>();
            if (lockView != null)
            {
                lockView.Callback += () => IoC.Get<IEventSystem>().Notify(new ItemGebaeudePayload(ItemGebaeudeEvents.ItemClaimed, uniqueId));
            }

            IoC.Get<IEventSystem>().Notify(new ItemGebaeudePayload(ItemGebaeudeEvents.ItemInteracted, uniqueId));
        }
    }
}

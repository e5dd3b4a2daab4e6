/*
 * Shows one tactic slot in one of three states and reports interaction as TaktikSlotEventsPayload
 * events carrying the side and the slot id. Init wires the drop target, then sets Locked or, for
 * an unlocked slot, the state that fits its equipped item. SetState keeps State and the child
 * objects in step, with exactly one of the free, locked and filled objects active. Drops, taps and
 * Remove only notify; the slot changes only when SetItem is called, as TaktikController does.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// A tactic slot of the lineup: free, locked (its building is not far enough) or filled with a tactic item; a tactic card dropped on it is equipped.
    /// </summary>
    public class TaktikSlotView : MonoBehaviour
    {
        public GameObject FreeState;
        public GameObject LockedState;
        public TaktikCardView EquippedCard;
        public DropController DropController;

        private int slotId;
        private bool isOffensiv;

        public TaktikSlotViewState State { get; private set; }

        public void Init(TaktikSlotWrapper slot, bool isOffensiv)
        {
            slotId = slot.SlotId;
            this.isOffensiv = isOffensiv;
            // A drop is refused on a locked slot and for an object without a TaktikCardView on
            // itself. A filled slot still accepts a drop.
            DropController.CheckValidDrop = go => State != TaktikSlotViewState.Locked && go.GetComponent<TaktikCardView>() != null;
            // The dropped card's item is only sent with SetTaktikItem; this slot stays as it is
            // until SetItem.
            DropController.OnDrop = go => Notify(TaktikSlotEvents.SetTaktikItem, go.GetComponent<TaktikCardView>().TaktikItem);

            if (slot.IsLocked)
            {
                SetState(TaktikSlotViewState.Locked);
            }
            else
            {
                SetItem(slot.EquippedItem);
            }
        }

        public void SetItem(TaktikItemWrapper itemWrapper)
        {
            // A null item leaves EquippedCard untouched and only switches to Free, so the hidden
            // card can still hold the earlier item.
            if (itemWrapper != null)
            {
                EquippedCard.Init(itemWrapper);
            }

            SetState(itemWrapper != null ? TaktikSlotViewState.Filled : TaktikSlotViewState.Free);
        }

        public void Tapped()
        {
            // Only a filled slot sends an item, the one of its equipped card; Free and Locked send
            // null.
            switch (State)
            {
                case TaktikSlotViewState.Free:
                    Notify(TaktikSlotEvents.FreeTapped, null);
                    break;
                case TaktikSlotViewState.Locked:
                    Notify(TaktikSlotEvents.LockedTapped, null);
                    break;
                case TaktikSlotViewState.Filled:
                    Notify(TaktikSlotEvents.FilledTapped, EquippedCard.TaktikItem);
                    break;
            }
        }

        public void Remove()
        {
            // Only requests removal. The slot stays Filled until RemoveTaktikItem on the
            // controller calls SetItem with null.
            Notify(TaktikSlotEvents.RemoveTaktikItem, null);
        }

        private void SetState(TaktikSlotViewState state)
        {
            State = state;
            FreeState.SetActive(state == TaktikSlotViewState.Free);
            LockedState.SetActive(state == TaktikSlotViewState.Locked);
            EquippedCard.gameObject.SetActive(state == TaktikSlotViewState.Filled);
        }

        private void Notify(TaktikSlotEvents ev, TaktikItemWrapper itemWrapper)
        {
            IoC.Get<IEventSystem>().Notify(new TaktikSlotEventsPayload(ev, isOffensiv, slotId, itemWrapper));
        }
    }
}
